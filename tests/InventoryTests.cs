/*
 * Checks that the inventory example scripts equip an item from a database, attach its model to a
 * matching attachment point, replace it on a click, and move it from an equipment slot into a
 * storage slot. Engine frames are stepped by hand with a 0.02 s delta between building objects and
 * asserting on them, and clicks go through the NGUI host.
 */
using UnityEngine;
using Xunit;

// The inventory example scripts (EquipItems, EquipRandomItem, InvAttachmentPoint, UIEquipmentSlot, UIStorageSlot) on the NGUI replacement's item types.
[Collection("Engine")]
public class InventoryTests
{
	/// <summary>
	/// The engine host is reset for each test so that objects left by earlier tests in the Engine
	/// collection do not turn up in GameObject.Find.
	/// </summary>
	public InventoryTests() { EngineHost.Reset(); }

	static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

	[Fact]
	public void InventoryScriptsEquipAndSwap()
	{
		InvDatabase db = Add<InvDatabase>("Database");
		GameObject sword = new GameObject("SwordModel");
		// Item level is drawn between 3 and 5, which InRange checks below; the attached child's
		// name is compared with any "(Clone)" suffix removed, since an instantiated copy carries
		// it.
		db.items.Add(new InvBaseItem { id16 = 0, name = "Sword", slot = InvBaseItem.Slot.Weapon, minItemLevel = 3, maxItemLevel = 5, attachment = sword });
		GameObject hero = new GameObject("Hero");
		hero.AddComponent<EquipItems>().itemIDs = new[] { 0 };
		GameObject hand = new GameObject("Hand");
		hand.transform.parent = hero.transform;
		hand.AddComponent<InvAttachmentPoint>().slot = InvBaseItem.Slot.Weapon;
		// One frame lets EquipItems equip item 0, which leaves an InvEquipment on the hero, and
		// puts the sword model under Hand.
		EngineHost.Frame(0.02f);
		InvEquipment eq = hero.GetComponent<InvEquipment>();
		InvGameItem item = eq.GetItem(InvBaseItem.Slot.Weapon);
		// The generated item name has a prefix before the base name, so only the " Sword" ending
		// is fixed.
		Assert.EndsWith(" Sword", item.name);
		Assert.InRange(item.itemLevel, 3, 5);
		Assert.Equal("SwordModel", hand.transform.GetChild(0).name.Replace("(Clone)", ""));

		Add<EquipRandomItem>("Random").equipment = eq;
		NGUIHost.Click(GameObject.Find("Random"));
		Assert.NotSame(item, eq.GetItem(InvBaseItem.Slot.Weapon));
		item = eq.GetItem(InvBaseItem.Slot.Weapon);

		UIItemStorage bag = Add<UIItemStorage>("Bag");
		UIEquipmentSlot weaponSlot = Add<UIEquipmentSlot>("WeaponSlot");
		weaponSlot.equipment = eq; weaponSlot.slot = InvBaseItem.Slot.Weapon;
		UIStorageSlot bagSlot = Add<UIStorageSlot>("BagSlot");
		bagSlot.storage = bag; bagSlot.slot = 2;
		bagSlot.label = bagSlot.gameObject.AddComponent<UILabel>();
		bagSlot.label.text = "empty";
		EngineHost.Frame(0.02f);
		// Clicking the equipment slot picks up its item and empties the weapon slot; clicking the
		// storage slot then drops it into bag index 2.
		NGUIHost.Click(weaponSlot.gameObject);
		Assert.Null(eq.GetItem(InvBaseItem.Slot.Weapon));
		NGUIHost.Click(bagSlot.gameObject);
		Assert.Same(item, bag.GetItem(2));
		// The slot label is only refreshed on a frame, not by the click itself.
		EngineHost.Frame(0.02f);
		Assert.Equal(item.name, bagSlot.label.text);
		Assert.Equal(0, hand.transform.childCount); // the unequipped weapon left the attachment point
	}
}
