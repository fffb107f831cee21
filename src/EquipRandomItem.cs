using UnityEngine;

/// <summary>
/// Example script showing how equip an item given an item database.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Only the first database is used.
		var list = InvDatabase.list[0].items;
		if (list.Count == 0) return;

		int max = 12;
		
		int index = Random.Range(0, list.Count);
		InvBaseItem baseItem = list[index];
		
		// The list index, not a database ID, is passed as the item id.
		InvGameItem item = new InvGameItem(index, baseItem);
		item.quality = (InvGameItem.Quality)Random.Range(0, max);
		item.itemLevel = (int)NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		equipment.Equip(item);
	}
}
