/// <summary>
/// The remembered state of one persistant object, found by its ID.
/// </summary>
[System.Serializable]
public class ObjectSaveData
{
    public int ObjectIndex;
    public bool Destroyed;
    public bool[] Flags = new bool[8];
}
