/*
 * Fades a black full-screen Image from clear to opaque over about one second, then holds it.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeScreen : MonoBehaviour
{

    Image fill;
    float counter;

    void Start()
    {
        fill = GetComponent<Image>();

        // Moves the image under the first Canvas found and stretches its anchors to the corners
        // with zero size, so it covers the whole canvas.
        transform.SetParent(FindObjectOfType<Canvas>().transform);
        RectTransform rt = gameObject.GetComponent<RectTransform>();
        rt.anchorMin = Vector2.zero;
        rt.anchorMax = Vector2.one;
        rt.sizeDelta = Vector2.zero;
    }

    void Update()
    {
        fill.color = new Color(0, 0, 0, counter);
        if (counter < 1)
        {
            counter += Time.deltaTime;
        }
    }
}
