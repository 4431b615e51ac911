using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	public const int KeyDoorID = 100, UnlockDoorID = 101, EnemyGateID = 102;

	/// <summary>
	/// The dungeon: the level's ground, player, camera, UI and hallucination keeper, with no enemy about, and
	/// its world pieces. The player starts facing north: a key lies on the way to a door that takes two keys; east stands a
	/// switch that throws the hallway flag, which opens a door, lights a lamp and lowers a bridge; west an
	/// elevator that carries the player to a landing in the south-west; south a switch that unlocks a
	/// door in the south-east.
	/// </summary>
	public static void Dungeon ()
	{
		Add<GameManager> (Make ("GameManager"));
		Add<LevelManager> (Make ("LevelManager"));
		ItemDB db = Add<ItemDB> (Make ("ItemDB"), d => d.list = Items ());
		Box ("Ground", new Vector3 (0f, -0.5f, 0f), new Vector3 (60f, 1f, 60f), SolidLayer);
		Player player = BuildPlayer (Vector3.zero, (GunData)db.list[0]);
		BuildCamera (player.transform);
		BuildUi ();
		Add<HallucinationManager> (Make ("Hallucinations"), h => { h.ColorChange = new Color (0.5f, 0f, 0f); h.SkyboxChange = new Material { name = "Dream" }; });

		BuildKey (new Vector3 (0f, 0.5f, 1.5f), 0);
		BuildKeyDoor (new Vector3 (0f, 1.5f, 3.3f), KeyDoorID, 2, 0);

		GameObject lamp = Make ("Lamp", null, new Vector3 (4f, 3f, 0f));
		lamp.SetActive (false);
		BuildFlagSwitch (new Vector3 (3f, 1f, 0f), GlobalFlag.BossHallway, lamp);
		BuildFlagDoor (new Vector3 (6f, 1.5f, 6f), GlobalFlag.BossHallway);
		Add<SwitchTextureOnFlag> (Add<MeshRenderer> (Make ("HallwaySign", null, new Vector3 (5f, 3f, 0f))).gameObject, s => {
			s.flag = GlobalFlag.BossHallway;
			s.FlagOffTexture = new Material { name = "SignOff" };
			s.FlagOnTexture = new Material { name = "SignOn" };
		});
		GameObject bridge = Make ("Bridge", null, new Vector3 (10f, 0f, 6f));
		Add<Animator> (bridge);
		Add<FlagBridge> (bridge, b => { b.LoweredFlag = GlobalFlag.BossHallway; b.RaisedFlag = GlobalFlag.NONE; b.LoweredAnimation = "Lowered"; b.RaisedAnimation = "Raised"; });
		Add<FlagObject> (Make ("BridgeRailing", null, new Vector3 (10f, 1f, 6f)), f => { f.ActivateFlags = new[] { GlobalFlag.BossHallway }; f.DeactivateFlags = new GlobalFlag[0]; });

		BuildElevator (new Vector3 (-6f, 0f, 0f), new Vector3 (-12f, 0f, -12f));

		ButtonUnlockDoor unlock = BuildUnlockDoor (new Vector3 (8f, 1.5f, -8f), UnlockDoorID);
		BuildActivateSwitch (new Vector3 (0f, 1f, -3f), unlock.GetComponent<PersistantObject> ());
	}

	// ---- world pieces ----------------------------------------------------------------------------------

	/// <summary>A solid block the player's interaction sensor finds: tagged Interactive, with a kinematic body
	/// for its trigger contacts, a renderer, an animator and a sound source.</summary>
	public static GameObject InteractiveBlock (string name, Vector3 position, Vector3 size)
	{
		GameObject go = Box (name, position, size, SolidLayer);
		go.tag = "Interactive";
		Add<Rigidbody> (go, r => r.isKinematic = true);
		Add<MeshRenderer> (go);
		Add<Animator> (go);
		Add<AudioSource> (go);
		return go;
	}

	/// <summary>A key of kind index, picked up by walking into it.</summary>
	public static PowerUp BuildKey (Vector3 position, int index)
	{
		GameObject go = Box ("Key", position, Vector3.one * 0.5f, 0, trigger: true);
		go.tag = "PowerUp";
		return Add<PowerUp> (go, p => { p.Type = POWERUPTYPE.KEY; p.Amount = index; });
	}

	public static KeyDoor BuildKeyDoor (Vector3 position, int id, int keys, int index)
	{
		GameObject go = InteractiveBlock ("KeyDoor", position, new Vector3 (2f, 3f, 1f));
		Add<PersistantObject> (go, p => p.ID = id);
		return Add<KeyDoor> (go, d => {
			d.keyCount = keys; d.KeyIndex = index; d.ConsumeKeys = true;
			d.OpenAnimation = "Open"; d.OpenSound = new AudioClip { name = "DoorOpen" };
		});
	}

	/// <summary>A plain door that opens when used and stays open.</summary>
	public static Door BuildDoor (Vector3 position, int id)
	{
		GameObject go = InteractiveBlock ("Door", position, new Vector3 (2f, 3f, 1f));
		Add<PersistantObject> (go, p => p.ID = id);
		return Add<Door> (go);
	}

	public static FlagSwitch BuildFlagSwitch (Vector3 position, GlobalFlag flag, GameObject activate)
	{
		GameObject go = InteractiveBlock ("FlagSwitch", position, new Vector3 (1f, 2f, 1f));
		return Add<FlagSwitch> (go, s => { s.flag = flag; s.ActivateObject = activate; s.hoverText = "Pull"; });
	}

	/// <summary>A door held shut by its solid leaf until its flag is set.</summary>
	public static FlagDoor BuildFlagDoor (Vector3 position, GlobalFlag flag)
	{
		GameObject go = Make ("FlagDoor", null, position);
		Add<Animator> (go);
		Add<AudioSource> (go);
		GameObject leaf = Box ("Leaf", Vector3.zero, new Vector3 (2f, 3f, 1f), SolidLayer);
		leaf.transform.SetParent (go.transform, false);
		return Add<FlagDoor> (go, d => {
			d.ActivateFlags = new[] { flag }; d.DeactivateFlags = new GlobalFlag[0];
			d.OpenAnimation = "Open"; d.CloseAnimation = "Close";
			d.OpenSound = new AudioClip { name = "DoorOpen" }; d.CloseSound = new AudioClip { name = "DoorClose" };
			d.ToggleCollisionObject = true; d.CollisionObject = leaf.transform;
		});
	}

	/// <summary>A door that opens once its remembered flag is set, by a switch elsewhere.</summary>
	public static ButtonUnlockDoor BuildUnlockDoor (Vector3 position, int id)
	{
		GameObject go = Make ("UnlockDoor", null, position);
		Add<Animator> (go);
		Add<AudioSource> (go);
		Add<PersistantObject> (go, p => p.ID = id);
		GameObject leaf = Box ("Leaf", Vector3.zero, new Vector3 (2f, 3f, 1f), SolidLayer);
		leaf.transform.SetParent (go.transform, false);
		return Add<ButtonUnlockDoor> (go, d => { d.ActivateFlags = new GlobalFlag[0]; d.DeactivateFlags = new GlobalFlag[0]; d.OpenAnimation = "Open"; d.CloseAnimation = "Close"; d.CollisionObject = leaf.transform; });
	}

	public static ActivateSwitch BuildActivateSwitch (Vector3 position, PersistantObject door)
	{
		GameObject go = InteractiveBlock ("ActivateSwitch", position, new Vector3 (1f, 2f, 1f));
		return Add<ActivateSwitch> (go, s => s.PO = door);
	}

	/// <summary>An elevator facing east: its call panel stands at the entrance, a solid bar closes the
	/// entrance until the doors open, and a trigger inside sends the player to target once the doors close.</summary>
	public static ElevatorOperation BuildElevator (Vector3 position, Vector3 target)
	{
		GameObject go = Make ("Elevator", null, position);
		go.tag = "Interactive";
		Add<BoxCollider> (go, b => { b.isTrigger = true; b.center = new Vector3 (2f, 1f, 0f); b.size = new Vector3 (1f, 2f, 3f); });
		Add<Rigidbody> (go, r => r.isKinematic = true);
		Transform left = Make ("LeftDoor", go.transform, new Vector3 (1f, 1f, 0.75f)).transform;
		Transform right = Make ("RightDoor", go.transform, new Vector3 (1f, 1f, -0.75f)).transform;
		GameObject bar = Box ("Entrance", Vector3.zero, new Vector3 (0.5f, 3f, 3f), SolidLayer);
		bar.transform.SetParent (go.transform, false);
		bar.transform.localPosition = new Vector3 (1f, 1.5f, 0f);
		GameObject inside = Box ("Inside", Vector3.zero, new Vector3 (3f, 2f, 2f), 0, trigger: true);
		inside.transform.SetParent (go.transform, false);
		inside.transform.localPosition = new Vector3 (-1.5f, 1f, 0f);
		Add<ElevatorTrigger> (inside);
		Transform landing = Make ("Landing", null, target).transform;
		return Add<ElevatorOperation> (go, e => {
			e.LeftDoor = left; e.RightDoor = right; e.SolidCollider = bar.transform;
			e.Target = landing; e.CallTime = 1f; e.hoverText = "Call";
		});
	}
}
