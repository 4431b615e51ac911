using UnityEngine;
using Xunit;

public class DropTests : GameTest
{
	[Fact]
	public void SpawnTableDropsByChanceOrNothing ()
	{
		Transform coin = null, heart = null; DropOnDeath dropper = null;
		Engine.Build (() => {
			coin = Engine.Prefab (new GameObject ("coin")).transform;
			heart = Engine.Prefab (new GameObject ("heart")).transform;
			dropper = new GameObject ("crate").AddComponent<DropOnDeath> ();
			dropper.Table = new SpawnTable { Items = new[] { coin, heart }, Chances = new[] { 0.5f, 0.25f } };
		});
		Random.InitState (7);
		int coins = 0, hearts = 0, nothing = 0;
		for (int i = 0; i < 400; i++)
		{
			int before = Object.FindObjectsOfType<Transform> ().Length;
			dropper.SendMessage ("Destruction");
			Transform[] all = Object.FindObjectsOfType<Transform> ();
			if (all.Length == before) { nothing++; continue; }
			Transform drop = all[all.Length - 1];
			Assert.Equal (dropper.transform.position + Vector3.up, drop.position);
			if (drop.name == "coin(Clone)") coins++; else if (drop.name == "heart(Clone)") hearts++;
		}
		Assert.InRange (coins, 160, 240);
		Assert.InRange (hearts, 70, 130);
		Assert.InRange (nothing, 70, 130);
	}
}
