using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiTests : LevelTest
{
	[Fact]
	public void PauseMenuOpensResumesAndCloses ()
	{
		GameObject menu = GameUIController.instance.PauseMenuObject;
		Assert.False (menu.activeSelf);

		Press ("Pause");
		Assert.True (menu.activeSelf);
		Assert.Equal (0f, Time.timeScale);
		Assert.True (GameManager.Paused ());
		Vector3 before = player.transform.position;
		input.SetAction ("Move Vertical", 1f);
		Engine.Step (10);
		Assert.True (player.transform.position == before); // nothing moves while paused

		menu.GetComponent<PauseMenu> ().ResumeButton.GetComponent<Button> ().onClick.Invoke ();
		Assert.False (menu.activeSelf);
		Assert.Equal (1f, Time.timeScale);
		Engine.Step (10);
		Assert.True (player.transform.position.z > before.z);

		Press ("Pause");
		Assert.True (menu.activeSelf);
		Input.SetButton ("Pause", true); // the menu's own close key
		Engine.Step ();
		Assert.False (menu.activeSelf);
		Assert.False (GameManager.Paused ());
	}

	[Fact]
	public void InventoryScreenOpensOnItsButtonAndClosesAgain ()
	{
		GameObject screen = GameUIController.instance.InventoryPanelObject;
		Assert.False (screen.activeSelf);
		player.GetComponent<Inventory> ().AddItem (ItemDB.instance.list[1]);

		Press ("Inventory");
		Assert.True (screen.activeSelf);
		Assert.True (GameManager.Paused ());
		Engine.Step ();
		Assert.Equal ("1", screen.GetComponentInChildren<ItemButton> ().Count.text);

		Press ("Inventory");
		Assert.False (screen.activeSelf);
		Assert.False (GameManager.Paused ());
		Assert.Equal (1f, Time.timeScale);
	}
}
