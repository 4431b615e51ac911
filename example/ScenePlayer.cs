using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The player's jump, wall and dash values, its dash effect, and the camera mode each of its
	/// controllers (free, shooter, lock-on, ladder, climbing) asks the camera for, as the saved player
	/// holds them.
	/// </summary>
	static void PlayerMoves (Player p, MovementBase[] controllers)
	{
		p.JumpForce = 100f; p.CAN_DOUBLE_JUMP = true; p.doubleJumpForce = 10f;
		p.WallGrav = 10f;
		p.DashEffect = Make ("DashEffect", p.transform);
		p.DashEffect.SetActive (false);
		CameraMode[] modes = { CameraMode.FOLLOW, CameraMode.SHOULDER, CameraMode.LOCKON, CameraMode.FOLLOW, CameraMode.FOLLOW };
		for (int i = 0; i < controllers.Length; i++) controllers[i].cameraMode = modes[i];
	}

	/// <summary>
	/// A level played with another control scheme: T takes the place of the player's free
	/// controller (the control switcher's first), asking the camera for the given mode.
	/// </summary>
	public static T Controls<T> (Player p, CameraMode mode = CameraMode.FOLLOW) where T : MovementBase
	{
		ControlSwitcher switcher = p.GetComponent<ControlSwitcher> ();
		switcher.controllers[0].enabled = false;
		T m = Add<T> (p.gameObject, c => { c.JumpButton = "Jump"; c.cameraMode = mode; });
		m.enabled = false;
		switcher.controllers[0] = m;
		return m;
	}

	/// <summary>
	/// A level watched by the camera rig T in place of the multi-mode camera: the rig is the main
	/// camera, follows target, plays the level music and sits in parent when given (a first-person
	/// camera sits in the player). The level's own camera is put away.
	/// </summary>
	public static T BuildRig<T> (Transform target, Vector3 position, Transform parent = null) where T : CameraBase
	{
		Camera.main.gameObject.SetActive (false);
		GameObject go = Make ("Main Camera", parent, position);
		go.tag = "MainCamera";
		Add<Camera> (go);
		Add<AudioSource> (go, a => { a.clip = new AudioClip { name = "LevelMusic" }; a.loop = true; });
		return Add<T> (go, c => c.Target = target);
	}
}
