/*
 * Shows or hides its object on Awake from global flags. The object is active when ActivateFlags is
 * empty or any of them is set, unless any DeactivateFlags entry is set. CheckActive runs the same
 * test without changing the object.
 */
using UnityEngine;

public class FlagObject : MonoBehaviour {

	public GlobalFlag[] ActivateFlags;
	public GlobalFlag[] DeactivateFlags;

	void Awake ()
	{
		// An empty ActivateFlags array means the object is active unless a deactivate flag is set.
		bool activate = ActivateFlags.Length == 0;

		foreach(var flag in ActivateFlags)
		{
			if(GameManager.GetGlobalFlag(flag))
			{
				activate = true;
			}
		}

		if(activate)
		{
			foreach(var flag in DeactivateFlags)
			{
				if(GameManager.GetGlobalFlag(flag))
				{
					activate = false;
				}
			}
		}

		if(!activate)
		{
			gameObject.SetActive(false);
		}
		else
		{
			gameObject.SetActive(true);

		}

	}

	public bool CheckActive()
	{
		bool activate = ActivateFlags.Length == 0;

		foreach(var flag in ActivateFlags)
		{
			if(GameManager.GetGlobalFlag(flag))
			{
				activate = true;
			}
		}

		if(activate)
		{
			foreach(var flag in DeactivateFlags)
			{
				if(GameManager.GetGlobalFlag(flag))
				{
					activate = false;
				}
			}
		}

		return activate;
	}
}
