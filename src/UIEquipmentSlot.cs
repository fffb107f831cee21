using UnityEngine;

/// <summary>
/// Slot used to equip the selected item.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	protected override InvGameItem observedItem { get { return (equipment != null) ? equipment.GetItem(slot) : null; } }

	/// <summary>
	/// Retrieve an item from the slot.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without equipment, the offered item is returned unchanged, so nothing is taken from the
		// cursor.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
