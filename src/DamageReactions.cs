/*
 * Pairs a damage type with how strongly a target reacts to it.
 */
using UnityEngine;

public enum DamageReactionType {NORMALDAMAGE, WEAK, STRONG, STUN, IMMUNE}

[System.Serializable]
public struct DamageReaction
{
	public DamageTypes type;
	public DamageReactionType reaction;
}
