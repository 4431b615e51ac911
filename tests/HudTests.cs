/*
 * Builds HUD pieces into a dungeon scene and steps frames to check what they show. The subweapon
 * bar and count follow SubweaponAmmo, the map recolours and pulses its nodes by state, and two
 * overlays fade the screen. Node and Overlay make the test objects. Overlay returns a prefab,
 * which the test instantiates at the moment it wants the fade to start.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests : DungeonTest
{
	static MapNode3D Node (string room, MapNodeState state)
	{
		GameObject look = Scenes.Make (room + "Node");
		// Each node gets its own renderer so the map can colour it.
		Scenes.Add<MeshRenderer> (look);
		return new MapNode3D { CorrespondingRoom = room, currentState = state, VisualObject = look.transform };
	}

	static GameObject Overlay<T> (string name) where T : Component
	{
		GameObject go = Engine.Prefab (Scenes.Ui (name, null));
		go.AddComponent<Image> ();
		go.AddComponent<T> ();
		return go;
	}

	[Fact]
	public void J52_Hud ()
	{
		RectTransform bar = null;
		Text count = null;
		MapManager map = null;
		GameObject fade = null, flash = null;
		Engine.Build (() => {
			Transform ui = GameObject.Find ("Canvas").transform;
			count = Scenes.Label ("SubweaponCount", ui);
			bar = (RectTransform)Scenes.Add<SubweaponBar> (Scenes.Ui ("SubweaponBar", ui), s => s.txt = count).transform;
			map = Scenes.Add<MapManager> (Scenes.Make ("Map"), m => {
				// As the map was left: the last room visited current, one room seen, one not yet found.
				m.nodes = new[] { Node ("Level1", MapNodeState.CURRENT), Node ("Dungeon", MapNodeState.UNEXPLORED), Node ("Room2", MapNodeState.UNEXPLORED), Node ("Vault", MapNodeState.UNDISCOVERED) };
				m.UnexploredColor = Color.gray; m.ExploredColor = Color.white; m.CurrentColor = Color.yellow;
			});
			fade = Overlay<FadeScreen> ("FadeScreen");
			flash = Overlay<FadeToBlack> ("FadeToBlack");
		});
		Engine.Step ();
		// Full ammo of 3 fills the bar to an anchor of 1 and reads "-3/3-".
		Assert.Equal (1f, bar.anchorMax.x);
		Assert.Equal ("-3/3-", count.text);
		player.SubweaponAmmo.decrease (1); // a charged shot spends one
		Engine.Step ();
		// One of three spent moves the bar's right anchor to 2/3.
		Assert.Equal (2f / 3f, bar.anchorMax.x, 4);
		Assert.Equal ("-2/3-", count.text);

		// On start, CURRENT moves to the room the player is in, Dungeon, and the old current room
		// becomes EXPLORED.
		Assert.Equal (MapNodeState.EXPLORED, map.nodes[0].currentState);
		Assert.Equal (MapNodeState.CURRENT, map.nodes[1].currentState); // the room the player is in
		Assert.Equal (Color.white, map.nodes[0].VisualObject.GetComponent<Renderer> ().sharedMaterial.color);
		Assert.Equal (Color.yellow, map.nodes[1].VisualObject.GetComponent<Renderer> ().sharedMaterial.color);
		Assert.Equal (Color.gray, map.nodes[2].VisualObject.GetComponent<Renderer> ().sharedMaterial.color);
		// UNDISCOVERED nodes are hidden.
		Assert.False (map.nodes[3].VisualObject.gameObject.activeSelf);
		Engine.Step (10);
		Assert.True (map.nodes[1].VisualObject.localScale.x > 1.05f); // the current room pulses
		Assert.Equal (Vector3.one, map.nodes[2].VisualObject.localScale);

		Image screen = Object.Instantiate (fade).GetComponent<Image> ();
		Image blink = Object.Instantiate (flash).GetComponent<Image> ();
		// After 26 frames, FadeScreen is half way and FadeToBlack is at full black.
		Engine.Step (26);
		Canvas canvas = Object.FindObjectOfType<Canvas> ();
		// The fade parents itself to the canvas and stretches to fill it.
		Assert.Same (canvas.transform, screen.transform.parent);
		Assert.Equal (Vector2.one, ((RectTransform)screen.transform).anchorMax);
		Assert.InRange (screen.color.a, 0.4f, 0.6f); // half way to black
		Assert.InRange (blink.color.a, 0.9f, 1.01f); // black, about to lift
		Engine.Step (40);
		Assert.Equal (1f, screen.color.a, 1); // stays black
		// Unity's overloaded == compares a destroyed object equal to null.
		Assert.True (blink == null); // lifted and gone
	}
}
