using UnityEngine;
using Xunit;

public class SpriteTests : GameTest
{
	static Color Hex (string hex) { return new Palette (new[] { hex }).list[0]; }

	[Fact]
	public void J53_SpriteAnimationWithPalettesAndBillboards ()
	{
		SpriteAnimator anim = null; Billboard board = null;
		Engine.Build (() => {
			Camera cam = new GameObject ("camera").AddComponent<Camera> ();
			cam.tag = "MainCamera";
			cam.transform.position = new Vector3 (0f, 5f, -10f);

			// A 64x32 sheet: two 32 px cells, each painted in one colour of the standard palette.
			Texture2D sheet = new Texture2D (64, 32);
			for (int x = 0; x < 64; x++)
				for (int y = 0; y < 32; y++)
					sheet.SetPixel (x, y, Hex (x < 32 ? "ff1a1a" : "03a600"));
			GameObject go = new GameObject ("imp");
			anim = go.AddComponent<SpriteAnimator> ();
			anim.spriteRenderer = go.AddComponent<SpriteRenderer> ();
			anim.spriteSource = sheet;
			anim.hasPaletteSwap = true;
			anim.frameRate = 10f;
			anim.animations = new[] { new Anim ("walk", new[] { 0, 1 }, true) };
			anim.directions = new AnimDirection[0];
			board = go.AddComponent<Billboard> ();
			board.MaintainUp = true;
		});

		Engine.Step (6); // 0.12 s at 10 frames a second: one frame on

		Sprite shown = anim.spriteRenderer.sprite;
		Assert.Same (anim.image[1], shown);
		// The second cell's green is swapped for the swap palette's brown; the first cell's red for teal.
		Assert.Equal (Hex ("803127"), shown.texture.GetPixel (40, 10));
		Assert.Equal (Hex ("68b69f"), shown.texture.GetPixel (10, 10));
		// The billboard turns about its upright axis to face the camera.
		Assert.True (board.transform.forward == Vector3.back);
	}

	[Fact]
	public void AHiddenFrameStaysHiddenInEveryDirection ()
	{
		SpriteAnimator anim = null;
		Engine.Build (() => {
			GameObject go = new GameObject ("imp");
			anim = go.AddComponent<SpriteAnimator> ();
			go.AddComponent<SpriteRenderer> ();
			anim.spriteSource = new Texture2D (64, 32); // facing right in the first cell, left in the second
			anim.frameRate = 10f;
			anim.animations = new[] { new Anim ("blink", new[] { 0, -1 }, true) };
			anim.directions = new[] { new AnimDirection { name = "right", frameOffset = 0 }, new AnimDirection { name = "left", frameOffset = 1 } };
		});
		Engine.Step ();
		anim.setAnim ("blink", "left");

		Engine.Step (5); // the hidden frame
		Assert.False (anim.spriteRenderer.enabled);
		Engine.Step (6); // and back, facing left
		Assert.True (anim.spriteRenderer.enabled);
		Assert.Same (anim.image[1], anim.spriteRenderer.sprite);
	}
}
