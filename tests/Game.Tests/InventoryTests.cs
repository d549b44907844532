/*
 * Checks the inventory window against a bare City Main whose Mailbox swaps a held Sandwich for a
 * Tomato. LoadRoom registers that room before loading it. Slot and Shown read an item's slot under
 * Item Container, where a slot moved far to the left counts as hidden. The tests open the window
 * by key or by toolbar, pick and use an item, page through more than one page of items and restore
 * tome pages from flags.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class InventoryTests : GameTest
{
	const string Blink = "sound: Audio/Sounds/new sounds/finalsounds-interface-blink";

	/// <summary>
	/// Loads a bare room; its "Mailbox" takes the Sandwich on arrival and gives a Tomato for it.
	/// </summary>
	void LoadRoom()
	{
		EngineHost.RegisterScene("City Main", () =>
		{
			Example.Assets.Room("City Main");
			var box = Example.Assets.Make("Mailbox", null, -60, -20);
			box.AddComponent<BoxCollider2D>().size = new Vector2(20, 30);
			box.AddComponent<Clickable>().cursorHoverAnimation = CursorHovers.Hand;
			// Both the removal and the grant fire on Arrive only while the Sandwich is the cursor
			// action, so a plain click on the Mailbox leaves the inventory alone.
			var take = box.AddComponent<RemoveInventoryItem>();
			take.itemName = take.withAction = "Sandwich";
			take.onEvent = "Arrive";
			var grant = box.AddComponent<GrantInventoryItem>();
			grant.ItemToGrant = "Tomato";
			grant.onEvent = "Arrive";
			grant.withAction = "Sandwich";
			grant.PopFromLocation = box.transform;
			box.AddComponent<UseWalkToPoint>();
			Example.Assets.Make("WalkToPoint", box, 20, -20);
		});
		Load("City Main");
		Run("wait 2");
	}

	static Transform Slot(string item) => GameObject.Find("Item Container").transform.Find(item);

	/// <summary>
	/// A slot counts as shown while its x is above -500, so the first slot at (-80, 56, -1) passes.
	/// </summary>
	static bool Shown(string item) => Slot(item).localPosition.x > -500;

	[Fact]
	public void OpenPickAndUseAnItem()
	{
		LoadRoom();
		Inventory.Add("Sandwich", false);
		Inventory.Add("Garlic", false);

		// Return first plays ReachInPants, so half a second in the window is still closed, and it
		// opens only after another 1.5 s.
		Run("press Return", "release Return", "wait 0.5");
		Assert.False(InventoryWindow.IsOpen);
		Assert.Equal("ReachInPants", Player.Dropsy.manager.customAnimationName);
		Run("wait 1.5");
		Assert.True(InventoryWindow.IsOpen);
		Assert.Equal(new Vector3(-80, 56, -1), Slot("Sandwich").localPosition);

		ClickUI("Item Container/Sandwich");
		Run("wait 0.5");
		Assert.Equal("Sandwich", Cursor.CursorAction);
		Assert.False(InventoryWindow.IsOpen);
		Assert.Same(Slot("Sandwich").GetComponent<InventoryItem>().CursorSprite, GameObject.Find("Cursor").transform.GetChild(0).GetComponent<SpriteRenderer>().sprite);
		Assert.Equal("Sandwich", GameObject.Find("Item Mitt").transform.GetChild(0).name);

		ClickWorld("Mailbox");
		Run("wait 5");
		Assert.Equal(new[] { "Garlic", "Tomato" }, Inventory.Contents);
		Assert.Contains(Blink, Log.ToString());

		Run("press Return", "release Return", "wait 2");
		Assert.True(InventoryWindow.IsOpen);
		Assert.True(Shown("Tomato"));
		Assert.False(Shown("Sandwich"));
		AssertNoErrors();
	}

	[Fact]
	public void PagingPast24ItemsPutsCassettesLast()
	{
		LoadRoom();
		Inventory.Add("Cassette 1", false);
		// Cassette 1 goes in first and 24 more items follow, making 25. The first page shows the
		// 24 others, and the cassette appears alone on the second page.
		foreach (var item in Example.Assets.InventoryItems.Take(24)) Inventory.Add(item, false);

		Run("move 960 1060", "wait 0.5");
		ClickUI("BtnInventory");
		Run("wait 2");
		Assert.True(InventoryWindow.IsOpen);
		Assert.False(Shown("Cassette 1"));
		Assert.Equal(24, Example.Assets.InventoryItems.Count(Shown));

		ClickUI("Next Page Button");
		Assert.Equal(new[] { "Cassette 1" }, Example.Assets.InventoryItems.Where(Shown));
		ClickUI("Next Page Button");
		Assert.False(Shown("Cassette 1"));
		ClickUI("Prev Page Button");
		Assert.True(Shown("Cassette 1"));

		Run("click 100 100");
		Assert.False(InventoryWindow.IsOpen);
		AssertNoErrors();
	}

	[Fact]
	public void OpeningRestoresHeldTomePagesButNotWhileTheMapIsOpen()
	{
		LoadRoom();
		Flags.DropsyHasTomePage2 = Flags.DropsyHasTomePage3 = Flags.TomePage3Placed = true;

		// While the map is open, Return neither opens the window nor restores pages. Once Select
		// closes the map, opening the window restores Tome Page 2 alone, because page 3 is marked
		// placed.
		Run("press Select", "release Select", "wait 1");
		Assert.True(WorldMap.IsOpen);
		Run("press Return", "release Return", "wait 2");
		Assert.False(InventoryWindow.IsOpen);
		Assert.Empty(Inventory.Contents);

		Run("press Select", "release Select", "wait 1", "press Return", "release Return", "wait 2");
		Assert.True(InventoryWindow.IsOpen);
		Assert.Equal(new[] { "Tome Page 2" }, Inventory.Contents);
		Assert.True(Shown("Tome Page 2"));
		AssertNoErrors();
	}
}
