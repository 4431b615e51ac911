/*
 * Each frame, sizes the square cells of a GridLayoutGroup so constraintCount columns plus padding
 * and spacing fill the rect's width.
 */
using UnityEngine;
using UnityEngine.UI;


public class ScaleGrid : MonoBehaviour {

	private GridLayoutGroup glg;
	private RectTransform rt;


	void Start () {
        glg = GetComponent<GridLayoutGroup>();
        rt = GetComponent<RectTransform>();


	}

	void Update () {


        // Width 400, padding 10+10, 3 columns and spacing 5 give (400 - 20 - 10) / 3 ≈ 123.3.
        float size = (rt.rect.size.x - glg.padding.left - glg.padding.right - ((glg.constraintCount - 1) * glg.spacing.x)) / glg.constraintCount;
        glg.cellSize = new Vector2(size, size);
    }
}
