/*
 * Destroys its object about animationTime seconds after it first updates, by waiting in a
 * coroutine and then calling Destroy.
 */
using UnityEngine;
using System.Collections;

public class DestroyOnAnimEnd : MonoBehaviour
{
    public float animationTime = .667f;

	private IEnumerator KillOnAnimationEnd()
	{
		yield return new WaitForSeconds(animationTime);
		Destroy(this.gameObject);
	}

	// Update is called once per frame
	void Update () {
		StartCoroutine(KillOnAnimationEnd());
	}
}
