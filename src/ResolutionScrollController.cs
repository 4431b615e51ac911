/*
 * Keeps the selected entry of a ScrollRect list in view during controller navigation. It caches
 * the Selectable children of the content, and whenever Rewired player 0 presses a UI direction it
 * maps the selected element's list index to the vertical normalized position. Awake fetches the
 * player and ScrollRect, OnEnable and Start refresh the cache, and Start also scrolls to the
 * current selection once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ResolutionScrollController : MonoBehaviour
{
    int elementCount;

	List<Selectable> selectables = new List<Selectable>();

    private Rewired.Player RewiredPlayer { get; set; }
    //References to our scroll rect component on the (ScrollView object)
    private ScrollRect ScrollRectComponent { get; set; }


    void OnEnable()
    {
		
		
        // Guards against the object having no ScrollRect component.
        if (ScrollRectComponent)
        {

			ScrollRectComponent.content.GetComponentsInChildren<Selectable> (selectables);
			elementCount = selectables.Count;

        }
    }

    void Awake()
    {
        RewiredPlayer = Rewired.ReInput.players.GetPlayer(0);
        ScrollRectComponent = this.GetComponent<ScrollRect>();
		

    }


    void Start()
    {
		ScrollRectComponent.content.GetComponentsInChildren<Selectable> (selectables);
		elementCount = selectables.Count;

		int index = -1;
		Selectable selected = EventSystem.current.currentSelectedGameObject ? EventSystem.current.currentSelectedGameObject.GetComponent<Selectable> () : null;

		if (selected) {
			index = selectables.IndexOf (selected);
		}

		if (index > -1) {
			// Index 0 maps to 1 (the top) and the last index to 0; with 5 elements index 2 gives 1
			// - 2/4 = 0.5, and Max(…, 1) avoids dividing by zero for a single element.
			ScrollRectComponent.verticalNormalizedPosition = 1f - (index / Mathf.Max(elementCount - 1f, 1f));

		}
    }


    void Update()
    {
		

		if (elementCount > 0) {

			//Check to see if we are scrolling at all since the last frame

			if (RewiredPlayer.GetButtonDown ("UIHorizontal") || RewiredPlayer.GetNegativeButtonDown ("UIHorizontal")
				|| RewiredPlayer.GetButtonDown ("UIVertical") || RewiredPlayer.GetNegativeButtonDown ("UIVertical")) {

				int index = -1;
				Selectable selected = EventSystem.current.currentSelectedGameObject ? EventSystem.current.currentSelectedGameObject.GetComponent<Selectable> () : null;

				// A selection outside this list gives -1, which leaves the scroll position
				// unchanged.
				if (selected) {
					index = selectables.IndexOf (selected);
				}

				if (index > -1) {
					ScrollRectComponent.verticalNormalizedPosition = 1f - (index / Mathf.Max(elementCount - 1f, 1f));

				}

			}
		}
    }



}
