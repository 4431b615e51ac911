/*
 * Fights a BossHand enemy from the level's start. A boss character should switch the camera's
 * music and show a named health bar that shrinks with each hit. On death it should hide the bar,
 * flash the screen and fade the level's music back. The AI's long StartDelay keeps the boss
 * passive, so only the test's shots change its state.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BossTests : LevelTest
{
	[Fact]
	public void BossFightShowsHealthSwitchesMusicAndFlashesOnDeath ()
	{
		AudioClip fight = new AudioClip { name = "BossTheme" };
		AudioSource music = Camera.main.GetComponent<AudioSource> ();
		AudioClip level = music.clip;
		Character boss = null;
		Engine.Build (() => boss = Scenes.BuildEnemy<BossHand> (new Vector3 (0f, 0f, 8f), fill: ai => {
			ai.character.isBoss = true;
			ai.character.FightMusic = fight;
			ai.character.DisplayName = "Giant-Hand";
			ai.StartDelay = 100f; // it waits while we fight it
		}).character);
		Engine.Step (20);

		Assert.Same (fight, music.clip); // faded over to the boss theme
		Assert.True (music.isPlaying);
		GameObject bar = GameObject.Find ("BossUI");
		Assert.NotNull (bar);
		Assert.Equal ("Giant-Hand", bar.transform.Find ("BossName").GetComponent<Text> ().text);
		RectTransform health = (RectTransform)bar.transform.Find ("Bar");
		// A full bar has an anchorMax x of 1.
		Assert.Equal (1f, health.anchorMax.x);

		Shoot (boss.transform.position + Vector3.up);
		// One shot takes one HP, out of three. The bar shrinks by a third per hit, and three shots
		// empty it.
		Assert.Equal (2f, boss.HP.currentValue);
		Assert.Equal (2f / 3f, health.anchorMax.x, 4);

		Shoot (boss.transform.position + Vector3.up);
		Shoot (boss.transform.position + Vector3.up);
		Assert.True (boss.HP.empty ());
		Assert.Equal (TriggerState.DEAD, boss.GetComponent<AIController> ().State);
		Assert.Null (GameObject.Find ("BossUI")); // the bar is hidden once the boss is dead
		Image flash = GameObject.Find ("ScreenFlash").GetComponent<Image> ();
		// Just after the death the flash is still partly opaque. Forty frames later its alpha has
		// reached zero.
		Assert.InRange (flash.color.a, 0.01f, 1f); // flashed, and fading
		Engine.Step (20);
		Assert.Same (level, music.clip); // faded back to the level's music
		Engine.Step (20);
		Assert.Equal (0f, flash.color.a);
	}
}
