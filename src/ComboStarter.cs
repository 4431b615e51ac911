/*
 * Component that pairs an input button name with an AttackInfo and holds only data.
 */
using UnityEngine;

public class ComboStarter : MonoBehaviour {
	public string InputButton;
	public AttackInfo Attack;
}
