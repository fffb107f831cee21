using UnityEngine;

/// <summary>
/// Added to a game object it equips the specified list of items when started.
/// Useful for quickly testing item setups.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment equipment = GetComponent<InvEquipment>();
			if (equipment == null) equipment = gameObject.AddComponent<InvEquipment>();

			// Integer Random.Range excludes max, so quality falls in 0 to 11.
			int max = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem bi = InvDatabase.FindByID(id);

				if (bi != null)
				{
					InvGameItem item = new InvGameItem(id, bi);
					item.quality = (InvGameItem.Quality)Random.Range(0, max);
					item.itemLevel = (int)NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
					equipment.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		// The component removes itself after one run, even when no IDs were given.
		Destroy(this);
	}
}
