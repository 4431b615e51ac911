using UnityEngine;

/// <summary>
/// One particle system for hit sparks anywhere on screen.
/// </summary>
public class GlobalParticleEmitter : MonoBehaviour {

	public static GlobalParticleEmitter instance;

	void Awake () {
		instance = this;
	}

	public void Burst(int amount) {
		GetComponent<ParticleSystem>().Emit(amount);
	}
}
