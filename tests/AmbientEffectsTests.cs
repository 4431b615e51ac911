using UnityEngine;
using Xunit;

public class AmbientEffectsTests : GameTest
{
	[Fact]
	public void AmbientAndUiEffects ()
	{
		Rotate spin = null; WaveMove wave = null; ScrollTexture scroll = null; Temporary temp = null; Transform effect = null;
		Engine.Build (() => {
			spin = new GameObject ("fan").AddComponent<Rotate> ();
			spin.RotationRate = new Vector3 (0f, 90f, 0f);
			wave = new GameObject ("buoy").AddComponent<WaveMove> ();
			wave.Rate = 1f; wave.Magnitude = new Vector3 (0f, 2f, 0f);
			GameObject water = new GameObject ("water");
			water.AddComponent<MeshRenderer> ().sharedMaterial = new Material ();
			scroll = water.AddComponent<ScrollTexture> ();
			scroll.Scroll = new Vector2 (1f, 0f);
			effect = Engine.Prefab (new GameObject ("puff")).transform;
			temp = new GameObject ("spark").AddComponent<Temporary> ();
			temp.time = 0.5f; temp.DestructionEffect = effect;
		});

		Engine.Step (13); // a quarter of the wave: near its top
		Assert.InRange (wave.transform.localPosition.y, 1.95f, 2f);
		Engine.Step (12); // half a second in all, at 0.02 s a frame

		Assert.Equal (45f, spin.transform.eulerAngles.y, 2);
		Assert.Equal (0.5f, scroll.GetComponent<Renderer> ().material.mainTextureOffset.x, 3);
		Assert.True (temp == null);
		Assert.NotNull (GameObject.Find ("puff(Clone)"));
	}
}
