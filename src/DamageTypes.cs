/// <summary>
/// NORMAL_DAMAGE is 0, the default value, and PSYCHIC_DAMAGE is 1.
/// </summary>
public enum DamageTypes
{
	NORMAL_DAMAGE,
	PSYCHIC_DAMAGE
}
