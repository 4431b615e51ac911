/*
 * Builds a batch of ambient, UI and trigger-driven effect components in one Engine.Build, then
 * checks every one after the same 25 frames, half a second at 0.02 s a frame. Most expected values
 * are a configured rate times that half second, so changing a rate or the step count means
 * changing the matching assertion. A second phase flips switches, sends messages and walks the
 * player south into a grass trigger. It then checks the effects that react to those changes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AmbientEffectsTests : DungeonTest
{
	[Fact]
	public void J54_AmbientAndUiEffects ()
	{
		// These locals are filled inside the build callback so the test can read them after the
		// scene exists.
		Rotate spin = null; WaveMove wave = null; ScrollTexture scroll = null; Temporary temp = null; Transform effect = null;
		Transform swing = null, pulse = null, grow = null, grass = null, snapped = null, hidden = null;
		Image sky = null; Renderer sign = null; RectTransform jitter = null, label = null; Text copy = null, source = null;
		GridLayoutGroup grid = null; GameObject testOnly = null, lockedDoor = null;
		Engine.Build (() => {
			Transform ui = GameObject.Find ("Canvas").transform;
			swing = Scenes.Add<OscelateRotation> (Scenes.Make ("Pendulum")).transform;
			pulse = Scenes.Add<OscelateScale> (Scenes.Make ("Heart"), o => o.on = true).transform;
			grow = Scenes.Add<ScaleOverTime> (Scenes.Make ("Bubble"), o => o.ScaleRate = Vector3.one).transform;
			sky = Scenes.Add<Image> (Scenes.Ui ("Clouds", ui), i => i.material = new Material ());
			Scenes.Add<ScrollUI> (sky.gameObject, o => o.Scroll = new Vector2 (0f, 2f));
			sign = Scenes.Add<MeshRenderer> (Scenes.Make ("Sign"), r => r.sharedMaterial = new Material ());
			Scenes.Add<Marquee> (sign.gameObject);
			// A tuft of grass in the player's way south.
			GameObject tuft = Scenes.Box ("Grass", new Vector3 (0f, 0.5f, -1.5f), new Vector3 (2f, 1f, 1f), 0, trigger: true);
			grass = Scenes.Add<GrassEffect> (tuft, g => g.VisualObject = Scenes.Make ("Blades", tuft.transform).transform).transform;
			jitter = (RectTransform)Scenes.Add<UIShake> (Scenes.Ui ("Warning", ui)).transform;
			source = Scenes.Label ("Title", ui, "Dungeon");
			copy = Scenes.Add<CopyText> (Scenes.Label ("TitleShadow", ui).gameObject, c => c.TargetText = source).GetComponent<Text> ();
			label = (RectTransform)Scenes.Add<ScaleText> (Scenes.Label ("Caption", ui).gameObject).transform;
			label.sizeDelta = new Vector2 (200f, 120f);
			// Four columns with 5 px gaps and 10 px padding on each side, in a panel 200 px wide.
			// That leaves 180 px, less 15 px of gaps, giving 165 px across four cells of 41.25
			// each.
			grid = Scenes.Add<GridLayoutGroup> (Scenes.Ui ("Slots", ui), g => { g.constraintCount = 4; g.spacing = new Vector2 (5f, 5f); g.padding.left = g.padding.right = 10; });
			grid.GetComponent<RectTransform> ().sizeDelta = new Vector2 (200f, 100f);
			Scenes.Add<ScaleGrid> (grid.gameObject);
			snapped = Scenes.Make ("PixelSprite").transform;
			// The mover sits at (1.3, 0.74, -2.2). With a grid of 0.5 the image is expected at
			// (1.5, 0.5, -2), each axis rounded to the nearest half.
			Scenes.Add<SnapImageToGrid> (Scenes.Make ("Mover", null, new Vector3 (1.3f, 0.74f, -2.2f)), s => { s.image = snapped; s.gridSize = 0.5f; });
			hidden = Scenes.Add<InvisibleOnStart> (Scenes.Add<MeshRenderer> (Scenes.Box ("Blocker", new Vector3 (20f, 1f, 20f), Vector3.one, 0)).gameObject).transform;
			Scenes.Add<rumbleOnTimer> (Scenes.Make ("Quake"), r => r.seconds = 0.1f);
			testOnly = Scenes.Add<TestModeObject> (Scenes.Make ("DebugPanel")).gameObject;
			lockedDoor = Scenes.Box ("SealedDoor", new Vector3 (20f, 1f, -20f), Vector3.one, Scenes.SolidLayer);
			// The door starts with its Rotate disabled and its collider off. ComponentManager
			// turns both on when it receives ActivateComponents.
			Rotate wheel = Scenes.Add<Rotate> (lockedDoor, r => { r.RotationRate = new Vector3 (0f, 0f, 90f); r.enabled = false; });
			lockedDoor.GetComponent<Collider> ().enabled = false;
			Scenes.Add<ComponentManager> (lockedDoor, c => { c.ComponentsToActivate = new MonoBehaviour[] { wheel }; c.colliderToActivate = lockedDoor.GetComponent<Collider> (); });
			spin = new GameObject ("fan").AddComponent<Rotate> ();
			spin.RotationRate = new Vector3 (0f, 90f, 0f);
			wave = new GameObject ("buoy").AddComponent<WaveMove> ();
			wave.Rate = 1f; wave.Magnitude = new Vector3 (0f, 2f, 0f);
			GameObject water = new GameObject ("water");
			water.AddComponent<MeshRenderer> ().sharedMaterial = new Material ();
			scroll = water.AddComponent<ScrollTexture> ();
			scroll.Scroll = new Vector2 (1f, 0f);
			// Registered as a prefab so that Temporary can spawn a copy, which is later found by
			// the name "puff(Clone)".
			effect = Engine.Prefab (new GameObject ("puff")).transform;
			temp = new GameObject ("spark").AddComponent<Temporary> ();
			temp.time = 0.5f; temp.DestructionEffect = effect;
		});

		// Thirteen frames is 0.26 s. With Magnitude 2 on y, the offset should sit just under its
		// peak of 2.
		Engine.Step (13); // a quarter of the wave: near its top
		Assert.InRange (wave.transform.localPosition.y, 1.95f, 2f);
		Engine.Step (12); // half a second in all, at 0.02 s a frame

		// Ninety degrees a second for 0.5 s gives 45°. The texture scroll of 1 a second gives an
		// offset of 0.5.
		Assert.Equal (45f, spin.transform.eulerAngles.y, 2);
		Assert.Equal (0.5f, scroll.GetComponent<Renderer> ().material.mainTextureOffset.x, 3);
		// The spark's 0.5 s lifetime has run out, so it is destroyed and its DestructionEffect has
		// been spawned.
		Assert.True (temp == null);
		Assert.NotNull (GameObject.Find ("puff(Clone)"));

		Assert.Equal (45f + Mathf.Sin (0.25f) * 40f, swing.localEulerAngles.x, 1);
		Assert.Equal (1f + 0.3f * Mathf.Sin (0.25f), pulse.localScale.x, 2);
		// A ScaleRate of one a second grows the scale from 1 to 1.5 in half a second.
		Assert.Equal (1.5f, grow.localScale.y, 2);
		// Scrolling at 2 a second on y gives an offset of 1.
		Assert.Equal (1f, sky.material.mainTextureOffset.y, 2);
		Assert.Equal (5f, sign.material.mainTextureOffset.x, 2);
		Assert.Equal ("Dungeon", copy.text);
		Assert.Equal (20, label.GetComponent<Text> ().fontSize); // six lines in 120 px
		Assert.Equal (new Vector2 (41.25f, 41.25f), grid.cellSize); // four cells and three gaps fill the 180 px inside the padding
		Assert.True (snapped.position == new Vector3 (1.5f, 0.5f, -2f));
		Assert.False (hidden.GetComponent<Renderer> ().enabled);
		Assert.Null (Object.FindObjectOfType<rumbleOnTimer> ()); // the quake has come
		Assert.True (testOnly == null); // not in test mode
		// The shake's position is set half a pixel off, so its jump to a whole pixel can be
		// detected.
		jitter.anchoredPosition = new Vector2 (0.5f, 0.5f);
		Engine.Step (9);
		Assert.True (jitter.anchoredPosition != new Vector2 (0.5f, 0.5f)); // jumps to a whole pixel every nine frames

		pulse.GetComponent<OscelateScale> ().SetOn (false);
		source.enabled = false;
		// The message enables the door's Rotate and its collider.
		lockedDoor.SendMessage ("ActivateComponents");
		Transform ammo = GameObject.Find ("AmmoText").transform, energy = GameObject.Find ("EnergyFrame").transform;
		// Adding ammo and sending Shake to the energy frame both start UI wobbles, which are read
		// one frame later.
		player.GetComponent<Inventory> ().AddAmmo (AMMOTYPE.PISTOL, 5); // the ammo count wobbles
		energy.gameObject.SendMessage ("Shake", 0.3f);
		Engine.Step ();
		Assert.True (ammo.localScale != Vector3.one);
		Assert.True (energy.localPosition != Vector3.zero);
		Walk ("Move Vertical", -1f, 10); // south, into the grass
		// Turning OscelateScale off returns the scale to exactly one.
		Assert.Equal (Vector3.one, pulse.localScale);
		// The copy follows its source's enabled state, not only its text.
		Assert.False (copy.enabled);
		Assert.True (lockedDoor.GetComponent<Collider> ().enabled);
		// The Rotate that the message enabled turns the door about z.
		Assert.NotEqual (0f, lockedDoor.transform.eulerAngles.z);
		Assert.True (grass.localScale.y < 1f); // trodden down
		Engine.Step (20);
		// Thirty frames on, the ammo text's wobble has settled back to unit scale.
		Assert.Equal (Vector3.one, ammo.localScale);
		Assert.Equal (0.8f, grass.localScale.y, 3); // flat while the player stands in it
	}
}
