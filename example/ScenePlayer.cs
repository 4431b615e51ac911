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
}
