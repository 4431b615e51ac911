/*
 * Component holding a start and end value, an input button name and a follow-up AttackInfo, with
 * no behavior.
 */
using UnityEngine;

public class ComboWindow : MonoBehaviour {
	public float WindowStart;
	public float WindowEnd;
	public string InputButton;
	public AttackInfo NextAttack;
}
