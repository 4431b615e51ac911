/*
 * Fades a black full-screen Image in and back out, then destroys it. Alpha rises at two units per
 * second, turns around once it passes 1, and the object is removed when alpha drops below 0, about
 * a second in all.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeToBlack : MonoBehaviour
{

    Image fill;
    float counter;

    /// <summary>
    /// Sign and speed of the alpha change. It flips only once, because after the flip the counter
    /// stays below 1.
    /// </summary>
    int Direction = 2;

    void Start()
    {
        fill = GetComponent<Image>();

        transform.SetParent(FindObjectOfType<Canvas>().transform);
        RectTransform rt = gameObject.GetComponent<RectTransform>();
        rt.anchorMin = Vector2.zero;
        rt.anchorMax = Vector2.one;
        rt.sizeDelta = Vector2.zero;
    }

    void Update()
    {
        fill.color = new Color(0, 0, 0, counter);
        if (counter > 1)
        {
            Direction = -Direction;
        }
        counter += Time.deltaTime * Direction;
        if (counter < 0)
        {
            Destroy(gameObject);
        }
    }
}
