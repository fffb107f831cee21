// Replacement for NGUI's inventory example: item types, item database, equipment, item storage and the item slot base.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Shoulders, Bracers, Boots, Trinket, _LastDoNotUse }
	public int id16;
	public string name, iconName = "";
	public Slot slot = Slot.None;
	public int minItemLevel = 1, maxItemLevel = 50;
	public GameObject attachment;
}

[System.Serializable]
public class InvGameItem
{
	public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary, _LastDoNotUse }
	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;
	int mBaseItemID;
	InvBaseItem mBaseItem;
	public InvGameItem (int id, InvBaseItem bi) { mBaseItemID = id; mBaseItem = bi; }
	public int baseItemID { get { return mBaseItemID; } }
	public InvBaseItem baseItem { get { return mBaseItem ?? (mBaseItem = InvDatabase.FindByID(mBaseItemID)); } }
	public string name { get { return baseItem == null ? null : quality + " " + baseItem.name; } }
}

/// <summary>A database of base items; the enabled databases make the list, an item's 32-bit id is the database id (high 16 bits) and the item's id16.</summary>
public class InvDatabase : MonoBehaviour
{
	static List<InvDatabase> mList = new List<InvDatabase>();
	public static InvDatabase[] list { get { return mList.ToArray(); } }
	public int databaseID;
	public List<InvBaseItem> items = new List<InvBaseItem>();
	void OnEnable () { if (!mList.Contains(this)) mList.Add(this); }
	void OnDisable () { mList.Remove(this); }
	public static InvBaseItem FindByID (int id32)
	{
		foreach (InvDatabase db in mList)
			if (db.databaseID == (id32 >> 16)) return db.items.Find(i => i.id16 == (id32 & 0xFFFF));
		return null;
	}
}

/// <summary>The items a character wears, one per slot; equipping hands the slot's item to the attachment points of that slot below it.</summary>
public class InvEquipment : MonoBehaviour
{
	InvGameItem[] mItems = new InvGameItem[(int)InvBaseItem.Slot._LastDoNotUse];
	public InvGameItem[] equippedItems { get { return mItems; } }

	/// <summary>Puts the item into the slot and returns what was there; an item of another slot comes back unchanged.</summary>
	public InvGameItem Replace (InvBaseItem.Slot slot, InvGameItem item)
	{
		InvBaseItem bi = item != null ? item.baseItem : null;
		if (slot == InvBaseItem.Slot.None || (bi != null && bi.slot != slot)) return item;
		InvGameItem prev = mItems[(int)slot - 1];
		mItems[(int)slot - 1] = item;
		// The attachment points are the project's InvAttachmentPoint scripts: matched by their slot, given the item's prefab.
		foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>())
		{
			System.Type t = mb.GetType();
			if (t.Name != "InvAttachmentPoint" || !Equals(t.GetField("slot").GetValue(mb), slot)) continue;
			t.GetMethod("Attach").Invoke(mb, new object[] { bi != null ? bi.attachment : null });
		}
		return prev;
	}
	public InvGameItem Equip (InvGameItem item)
	{
		if (item == null) return null;
		if (item.baseItem != null) return Replace(item.baseItem.slot, item);
		Debug.LogWarning("Can't resolve the item ID of " + item.baseItemID);
		return item;
	}
	public InvGameItem GetItem (InvBaseItem.Slot slot) { return slot == InvBaseItem.Slot.None ? null : mItems[(int)slot - 1]; }
}

public class UIItemStorage : MonoBehaviour
{
	public int maxItemCount = 8;
	List<InvGameItem> mItems = new List<InvGameItem>();
	public List<InvGameItem> items { get { while (mItems.Count < maxItemCount) mItems.Add(null); return mItems; } }
	public InvGameItem GetItem (int slot) { return slot < items.Count ? mItems[slot] : null; }
	public InvGameItem Replace (int slot, InvGameItem item)
	{
		if (slot >= maxItemCount) return item;
		InvGameItem prev = items[slot];
		mItems[slot] = item;
		return prev;
	}
}

/// <summary>A slot that shows the item it observes; a click picks the item up, the next click on a slot puts it there, taking that slot's item in turn.</summary>
public abstract class UIItemSlot : MonoBehaviour
{
	public UISprite icon;
	public UILabel label;
	static InvGameItem mDraggedItem;
	InvGameItem mItem;
	string mText;

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace (InvGameItem item);

	protected void OnClick ()
	{
		if (mDraggedItem != null) OnDrop(null);
		else if (mItem != null) mDraggedItem = Replace(null);
	}
	protected void OnDrop (GameObject go) { mDraggedItem = Replace(mDraggedItem); }

	protected void Update ()
	{
		InvGameItem i = observedItem;
		if (mItem == i) return;
		mItem = i;
		if (label != null) { if (mText == null) mText = label.text; label.text = i != null && i.name != null ? i.name : mText; }
		if (icon != null)
		{
			bool show = i != null && i.baseItem != null;
			if (show) icon.spriteName = i.baseItem.iconName;
			icon.enabled = show;
		}
	}
}
