using System.Collections.Generic;

/// <summary>
/// The remembered state of one level's persistant objects.
/// </summary>
[System.Serializable]
public class LevelSaveData
{
    public List<ObjectSaveData> Objects = new List<ObjectSaveData>();

    public bool CheckDestroyed(int ID)
    {
        foreach (ObjectSaveData d in Objects)
        {
            if (d.ObjectIndex == ID)
            {
                return d.Destroyed;
            }
        }
        return false;
    }
}
