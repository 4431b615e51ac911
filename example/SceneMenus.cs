/*
 * Assembles the inventory screen under a given UI parent and returns its InventoryScreen. A single
 * PanelManager is shared by the item grid and the use panel. The grid starts as the current panel,
 * and the use panel names the grid as its previous panel. The item slot is built once as a prefab
 * outside the scene and is handed to the inventory panel as its template, with a fixed button
 * count of 8.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>The inventory screen: a grid of item slots with an info box, the player's stats, and a
	/// panel to use or discard the chosen item.</summary>
	public static InventoryScreen BuildInventoryScreen (Transform ui)
	{
		GameObject screen = Ui ("InventoryScreen", ui);
		GameObject container = Ui ("Container", screen.transform);
		PanelManager manager = Add<PanelManager> (container);
		Text info = Label ("InfoBox", container.transform);
		Add<InfoBox> (info.gameObject);
		Add<StatsPanel> (container, s => s.StatusText = Label ("Stats", container.transform));

		// One slot of the grid, cloned by the inventory panel.
		GameObject slot = Engine.Prefab (Ui ("ItemSlot", null));
		Button click = Add<Button> (slot);
		// The wiring runs inside the fill, so the ItemButton already exists when its SendInfo is
		// bound to the click.
		Add<ItemButton> (slot, b => { b.Icon = Add<Image> (Ui ("Icon", slot.transform)); b.Count = Label ("Count", slot.transform); click.onClick.AddListener (b.SendInfo); });

		GameObject grid = Ui ("ItemGrid", container.transform);
		Add<GridLayoutGroup> (grid);
		MenuNavigation select = Add<MenuNavigation> (grid, m => { m.Manager = manager; m.Rows = 2; m.Collumns = 4; m.Active = true; });
		Add<InventoryPanel> (grid, p => { p.itemButton = (RectTransform)slot.transform; p.infoPanel = info.transform; p.FixedButtonCount = 8; });
		manager.CurrentPanel = select;

		InventoryScreen inventory = Add<InventoryScreen> (screen, s => { s.InventoryContainer = container; s.ItemSelectPanel = select; });
		GameObject use = Ui ("UsePanel", container.transform);
		inventory.ItemUsePanel = Add<MenuNavigation> (use, m => {
			m.Manager = manager; m.Rows = 2; m.Collumns = 1; m.PreviousPanel = (RectTransform)grid.transform;
			m.ButtonList.Add (Click ("Use", use.transform, "Use", inventory.UseItem));
			m.ButtonList.Add (Click ("Discard", use.transform, "Discard", inventory.TrashItem));
		});
		// This reads the label that Click made for the first button added above, so Use must stay
		// first in ButtonList.
		inventory.UseButtonTextBox = inventory.ItemUsePanel.ButtonList[0].GetComponentInChildren<Text> ();
		return inventory;
	}
}
