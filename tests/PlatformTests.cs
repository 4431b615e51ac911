using UnityEngine;
using Xunit;

public class PlatformTests : DungeonTest
{
	[Fact]
	public void J46_MovingAndCollapsingPlatforms ()
	{
		MovingPlatform lift = null;
		CollapsingPlatform ledge = null;
		Engine.Build (() => {
			lift = TestScenes.BuildMovingPlatform (new Vector3 (10f, 0.5f, -4f), 2, new Vector3 (14f, 0.5f, -4f), new Vector3 (10f, 0.5f, -4f));
			ledge = TestScenes.BuildCollapsingPlatform (new Vector3 (-10f, 3.5f, 8f));
		});
		player.transform.position = new Vector3 (10f, 1f, -4f); // the player steps onto the platform
		Engine.Step (50);
		Assert.Equal (12f, lift.transform.position.x, 1);
		Assert.Equal (12f, player.transform.position.x, 0.1); // carried along
		Assert.Equal (1f, player.transform.position.y, 2);
		Engine.Step (100); // on to the far end and half way back
		Assert.InRange (lift.transform.position.x, 11.8f, 12.2f);
		Assert.Equal (lift.transform.position.x, player.transform.position.x, 0.1);

		player.transform.position = new Vector3 (-10f, 4f, 8f); // now onto the cracked ledge
		Engine.Step (15);
		Assert.Equal (new Vector2 (0.25f, 0f), ledge.MainRenderer.sharedMaterial.mainTextureOffset); // cracking
		Assert.Equal (4f, player.transform.position.y, 2);
		Engine.Step (45);
		Assert.False (ledge.VisualObject.gameObject.activeSelf); // gone
		Assert.NotNull (GameObject.Find ("Rubble(Clone)"));
		Engine.Step (30);
		Assert.Equal (0f, player.transform.position.y, 2); // dropped to the floor
		Engine.Step (200);
		Assert.True (ledge.VisualObject.gameObject.activeSelf); // back, whole
		Assert.Equal (Vector2.zero, ledge.MainRenderer.sharedMaterial.mainTextureOffset);
	}
}
