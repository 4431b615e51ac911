/*
 * Checks area-driven effects in the dungeon: music that changes on entering a trigger, a
 * hallucination state raised by eating an item, and tutorial, message and info text. The tests
 * walk the player through trigger boxes with Walk and read static state on HallucinationManager
 * and the MessageEffect singleton. The hallucination test depends on the order of objects along x
 * = -15. Going north from z = 12, it meets the wall, then the mysterious place's entrance trigger,
 * then its exit trigger.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AreaTests : DungeonTest
{
	[Fact]
	public void J49_AreaMusic ()
	{
		AudioClip cave = new AudioClip { name = "CaveTheme" };
		AudioSource music = Camera.main.GetComponent<AudioSource> ();
		AudioClip level = music.clip;
		// The trigger sits 1.5 east of the origin, so walking east from the start enters it.
		Engine.Build (() => Scenes.Add<MusicChangeTrigger> (Scenes.Box ("CaveArea", new Vector3 (1.5f, 1f, 0f), new Vector3 (1f, 4f, 4f), 0, trigger: true), m => m.Music = cave));
		Walk ("Move Horizontal", 1f, 20); // east, into the cave
		// Just after entry the old clip is still assigned while the volume falls. The swap to the
		// cave theme comes later.
		Assert.Same (level, music.clip); // fading out
		Assert.InRange (music.volume, 0.01f, 0.99f);
		Engine.Step (70);
		Assert.Same (cave, music.clip);
		Assert.True (music.isPlaying);
		// Leaving the trigger does not bring the level's clip back.
		Walk ("Move Horizontal", -1f, 20); // and out again: the cave's music stays
		Engine.Step (70);
		Assert.Same (cave, music.clip);
		Assert.True (music.volume >= 1f);
	}

	[Fact]
	public void J50_Hallucinations ()
	{
		GameObject ghost = null, spirit = null, model = null, monster = null;
		HallWall wall = null;
		Engine.Build (() => {
			ghost = Scenes.Add<HallucinationObject> (Scenes.Make ("Ghost", null, new Vector3 (-12f, 0f, 12f))).gameObject;
			spirit = Scenes.Add<HallucinationObject> (Scenes.Make ("Spirit", null, new Vector3 (-18f, 0f, 18f)), h => h.ActiveInMysteriousPlace = true).gameObject;
			// A hall blocked by a wall that is not there to one who hallucinates; behind it the
			// mysterious place begins, and further on it ends.
			GameObject block = Scenes.Box ("HallWall", new Vector3 (-15f, 1.5f, 15f), new Vector3 (4f, 3f, 1f), Scenes.SolidLayer);
			Scenes.Add<MeshRenderer> (block);
			Transform back = Scenes.Make ("HallEntrance", null, new Vector3 (-15f, 0f, 12f)).transform;
			// MysteryIn spans z 16 to 18 and MysteryOut z 20 to 22. The hall entrance at z 12 is
			// the reset position.
			Transform inside = Scenes.Add<MysteriousInTrigger> (Scenes.Box ("MysteryIn", new Vector3 (-15f, 1f, 17f), new Vector3 (4f, 4f, 2f), 0, trigger: true), t => t.ResetPosition = back).transform;
			Transform outside = Scenes.Add<MysteriousOutTrigger> (Scenes.Box ("MysteryOut", new Vector3 (-15f, 1f, 21f), new Vector3 (4f, 4f, 2f), 0, trigger: true)).transform;
			wall = Scenes.Add<HallWall> (block, w => { w.inTrigger = inside; w.outTrigger = outside; });
			// An imp whose true shape shows to one who hallucinates.
			GameObject imp = Scenes.Make ("Imp", null, new Vector3 (-12f, 0f, 18f));
			model = Scenes.Make ("Model", imp.transform);
			Scenes.Add<MeshRenderer> (model);
			monster = Scenes.Make ("Monster", imp.transform);
			monster.SetActive (false);
			FeedbackEffects fe = Scenes.Add<FeedbackEffects> (imp, f => f.VisualObject = model.transform);
			// HideMain with MainModel hides the normal model while the monster shows.
			Scenes.Add<HallucinationEffects> (imp, h => { h.fe = fe; h.VisualObject = monster.transform; h.HideMain = true; h.MainModel = model; h.HallucinationShakeMag = 0.1f; });
		});
		// The player is moved by setting its position directly, and two frames pass before the
		// sober state is checked.
		player.transform.position = new Vector3 (-15f, 0f, 12f); // at the hall
		Engine.Step (2);
		Assert.False (ghost.activeSelf);
		Assert.False (spirit.activeSelf);
		Assert.True (wall.GetComponent<Collider> ().enabled);
		Assert.False (monster.activeSelf);

		player.ApplyItem (ItemDB.instance.list[3]); // a mushroom, for ten seconds
		Engine.Step (2);
		Assert.Equal (1, HallucinationManager.HallucinationLevel);
		Assert.True (ghost.activeSelf);
		Assert.True (spirit.activeSelf);
		Assert.False (wall.GetComponent<Collider> ().enabled);
		Assert.False (wall.GetComponent<Renderer> ().enabled);
		Assert.True (monster.activeSelf);
		Assert.False (model.activeSelf);
		// While hallucinating, the manager's SkyboxChange becomes the scene's skybox.
		Assert.Same (RenderSettings.skybox, Object.FindObjectOfType<HallucinationManager> ().SkyboxChange);
		// Sixty is the field of view checked again once the effect ends.
		Assert.NotEqual (60f, Camera.main.fieldOfView);

		Walk ("Move Vertical", 1f, 30); // through where the wall was, into the mysterious place
		Assert.True (HallucinationManager.InMysteriousPlace);
		Engine.Step (2);
		// Inside the mysterious place, ordinary hallucinations hide and only those with
		// ActiveInMysteriousPlace stay.
		Assert.False (ghost.activeSelf);
		Assert.True (spirit.activeSelf);
		Walk ("Move Vertical", 1f, 25); // out of it
		Assert.False (HallucinationManager.InMysteriousPlace);
		Assert.True (ghost.activeSelf);
		Walk ("Move Vertical", -1f, 32); // back in
		Assert.True (HallucinationManager.InMysteriousPlace);

		Engine.Step (400); // the mushroom wears off inside: back to the hall's entrance
		Assert.Equal (0, HallucinationManager.HallucinationLevel);
		Assert.False (HallucinationManager.InMysteriousPlace);
		// Exact equality with the HallEntrance point that MysteriousInTrigger uses as
		// ResetPosition.
		Assert.True (player.transform.position == new Vector3 (-15f, 0f, 12f));
		Assert.False (ghost.activeSelf);
		Assert.False (spirit.activeSelf);
		Assert.True (wall.GetComponent<Collider> ().enabled);
		Assert.False (monster.activeSelf);
		Assert.True (model.activeSelf);
		Assert.Equal (60f, Camera.main.fieldOfView);
	}

	[Fact]
	public void J51_TutorialTextAndMessages ()
	{
		GameObject tip = null;
		MessageEffect messages = null;
		Text info = null;
		Engine.Build (() => {
			Transform ui = GameObject.Find ("Canvas").transform;
			tip = Scenes.Label ("Tip", ui, "Press E to use things").gameObject;
			tip.SetActive (false);
			// The zone spans z -2 to -1, just south of the player's start.
			Scenes.Add<TutorialTrigger> (Scenes.Box ("TipZone", new Vector3 (0f, 1f, -1.5f), new Vector3 (4f, 2f, 1f), 0, trigger: true), t => t.TextObject = tip.transform);
			GameObject banner = Scenes.Ui ("Messages", ui);
			Scenes.Label ("Text", banner.transform);
			Scenes.Label ("Shadow", banner.transform);
			messages = Scenes.Add<MessageEffect> (banner);
			info = Scenes.Label ("Info", ui);
			Scenes.Add<InfoBox> (info.gameObject);
		});
		Walk ("Move Vertical", -1f, 10); // south, into the zone
		Assert.True (tip.activeSelf);
		Walk ("Move Vertical", 1f, 20); // and out
		Assert.False (tip.activeSelf);

		MessageEffect.instance.DisplayMessage ("Checkpoint");
		Engine.Step ();
		// The banner's text boxes, found under it, must all show the message.
		foreach (Text t in messages.textBoxes)
		{
			Assert.True (t.enabled);
			Assert.Equal ("Checkpoint", t.text);
		}
		Engine.Step (75); // 1.5 s: fading
		// Part-way through the fade, the alpha lies between 0.3 and 0.7.
		Assert.InRange (messages.textBoxes[0].color.a, 0.3f, 0.7f);
		Engine.Step (30);
		// After about 2.1 s in all, the boxes are disabled.
		Assert.False (messages.textBoxes[0].enabled);

		// SetText takes effect on the next frame.
		info.GetComponent<InfoBox> ().SetText ("An apple.");
		Engine.Step ();
		Assert.Equal ("An apple.", info.text);
	}
}
