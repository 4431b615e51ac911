/// <summary>
/// Declares no members, so its only value is the unnamed zero.
/// </summary>
public enum CharacterID
{
}
