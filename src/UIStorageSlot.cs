using UnityEngine;

/// <summary>
/// Slot used to populate the inventory.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot = 0;

	protected override InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; } }

	/// <summary>
	/// Retrieve an item from the slot.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without storage, the offered item comes back unchanged.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
