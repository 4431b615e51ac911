using UnityEngine;

/// <summary>
/// Empty component with no behaviour yet.
/// </summary>
public class ProcessInput : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
