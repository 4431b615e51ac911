/*
 * Hands out sequential IDs to PersistantObjects and runs in edit mode, registering itself as the
 * static instance in every Start and Update. AssignIDsToAll fills only objects with negative IDs.
 * ResetAll sets every ID back to -1 and restarts the counter, so the next ID is 0.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ObjectIDGenerator : MonoBehaviour {

	public static ObjectIDGenerator instance = null;


	public int CurrentID = -1;

	void Start()
	{
		instance = this;
	}

	void Update()
	{
		instance = this ;
	}

	public int getNextID()
	{
		CurrentID ++;
		return CurrentID;
	}

	public void AssignIDsToAll()
	{
		PersistantObject[] objects = FindObjectsOfType<PersistantObject> ();
		foreach (PersistantObject PO in objects) {

			if(PO.ID<0)
			{
			PO.ID = PO.GetID();
			}
		}
	}
	public void ResetAll()
	{
		PersistantObject[] objects = FindObjectsOfType<PersistantObject> ();
		CurrentID = -1;
		foreach (PersistantObject PO in objects) {
			
			
			PO.ID = -1;
			
		}
	}


}
