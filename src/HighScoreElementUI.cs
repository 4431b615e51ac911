using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the three text fields for one high-score row.
/// </summary>
public class HighScoreElementUI : MonoBehaviour
{
    public Text RankNumber;
    public Text UserName;
    public Text Score;

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
