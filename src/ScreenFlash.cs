using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A full screen image that flashes white and fades out.
/// </summary>
public class ScreenFlash : MonoBehaviour {

	static ScreenFlash instance;

	// Alpha lost per second.
	public float FadeRate = 2f;

	Image image;

	void Awake () {
		instance = this;
		image = GetComponent<Image>();
	}

	// Fades in real time, since a flash often comes with a hit freeze.
	void Update () {
		Color c = image.color;
		c.a = Mathf.Max(c.a - FadeRate * Time.unscaledDeltaTime, 0);
		image.color = c;
	}

	public static void Flash() {
		Color c = instance.image.color;
		c.a = 1;
		instance.image.color = c;
	}
}
