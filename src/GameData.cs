using System.Collections.Generic;

/// <summary>
/// One save slot's file: the checkpoint, the player's stats and items, and the state of every level.
/// </summary>
[System.Serializable]
public class GameData
{
    public bool Empty;
    public bool SurvivalMode;
    public bool CheckpointActive;
    public float CheckpointLocationX;
    public float CheckpointLocationY;
    public float CheckpointLocationZ;
    public int CurrentLevel;
    public int LevelsUnlocked;
    public float PlayTime;
    public int Deaths;
    public float MaxHP;
    public float CurrentHP;
    public float CurrentEnergy;
    public int[] keys;
    public bool[] flags;
    public LevelSaveData[] Levels;
    public List<int> PlayerInventory;
    public List<int> PlayerWeapons;
}
