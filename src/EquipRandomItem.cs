using UnityEngine;

/// <summary>
/// This script gives you use a demonstration of how to equip a random item.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		// Nothing to equip it on
		if (equipment == null) return;

		// Draws only from the first database. An empty item list returns early.
		var db = InvDatabase.list[0];
		if (db.items.Count == 0) return;
		int count = (int)InvGameItem.Quality.Lazy;
		// The list index is used as the item ID, e.g. index 3 gives ID 3.
		int id = Random.Range(0, db.items.Count);
		InvBaseItem baseItem = db.items[id];
		InvGameItem item = new InvGameItem(id, baseItem);
		item.quality = (InvGameItem.Quality)Random.Range(0, count);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		equipment.Equip(item);
	}
}
