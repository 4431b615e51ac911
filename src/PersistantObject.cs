/*
 * Ties a scene object to saved per-level state by its integer ID. On play-mode Awake it destroys
 * itself when the current level's data records that ID as destroyed, limited to survival mode when
 * SurvivalModeOnly is set. Destruction records the ID through LevelManager, and flags are stored
 * under the same ID.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class PersistantObject : MonoBehaviour {

    public bool SurvivalModeOnly;

    //Will be a unique identifier across levels to determine if object should be destroyed or reverted to defaults
    public int ID = -2;

    // Use this for initialization
    void Awake() {
        // ExecuteInEditMode also runs Awake in the editor, so this guard keeps edit-mode objects
        // from being destroyed.
        if (Application.isPlaying) {
            if (!SurvivalModeOnly || GameManager.SurvivalMode) {
                if (GameManager.LevelData[GameManager.GetCurrentLevel()].CheckDestroyed(ID)) {
                    Destroy(gameObject);
                }
            }
        }
    }

    public bool CheckDestroyed()
    {
        if (!SurvivalModeOnly || GameManager.SurvivalMode)
        {
            if (GameManager.LevelData[GameManager.GetCurrentLevel()].CheckDestroyed(ID))
            {
                return true;
            }
        }

        return false;
    }
	
	void Update() {
        
    }

    public int GetID()
    {
        // Draws a fresh ID from the generator on every call; the ID field is neither read nor set.
        return ObjectIDGenerator.instance.getNextID();
    }

    public void SetFlag ( int index, bool f) {
        GameManager.SetFlag(ID, index, f);
    }

    public FLAGSTATE GetFlag(int index)
    {
        return GameManager.GetFlag(ID, index);
    }

    void Destruction () {
        // Objects removed while rooms are switching stay unrecorded, so Awake keeps them on the
        // next visit.
        if (Application.isPlaying && !GameManager.SwitchingRooms) {

            LevelManager.SetDestroyed (ID);
      
        }
    }

    public void PersistantObjectDestruction() {
        Destruction();
    }
}
