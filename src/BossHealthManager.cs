using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The boss health bar, shown while a boss fight is on; the boss sets its value every frame.
/// </summary>
public class BossHealthManager : MonoBehaviour {

	static BossHealthManager instance;

	public GameObject BossUI;
	public RectTransform HealthBar;
	public Text NameText;

	void Awake () {
		instance = this;
	}

	void Update () {
		BossUI.SetActive(GameManager.InBoss);
	}

	/// <summary>
	/// ratio runs from 0 to 1.
	/// </summary>
	public static void SetBoss(float ratio, string name) {
		instance.BossUI.SetActive(true);
		instance.HealthBar.anchorMax = new Vector2(ratio, 1);
		instance.NameText.text = name;
	}
}
