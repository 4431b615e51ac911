using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrolls the texture offset of an Image's material per second.
/// </summary>
public class ScrollUI : MonoBehaviour
{
    public Vector2 Scroll;
    Image image;

    // Use this for initialization
    void Start()
    {
        image = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        image.material.mainTextureOffset += Scroll * Time.deltaTime;
    }
}
