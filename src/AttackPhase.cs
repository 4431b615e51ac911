/*
 * Serializable record pairing per-attack inclusion flags with a health threshold and a
 * move-selection type.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AttackPhase {
	public List<bool> IncludedAttacks;
	public float HealthThreshhold;
	public MoveSelectionType SelectionType;
}
