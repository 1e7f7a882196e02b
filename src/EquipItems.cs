using UnityEngine;

/// <summary>
/// This script serves no other purpose than to equip a bunch of random equipment on game object once.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			// Adds InvEquipment when it is missing, so every item has a target.
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			// Random.Range excludes its upper bound with ints, so Lazy itself is never drawn.
			int count = (int)InvGameItem.Quality.Lazy;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem baseItem = InvDatabase.FindByID(id);

				if (baseItem != null)
				{
					InvGameItem item = new InvGameItem(id, baseItem);
					item.quality = (InvGameItem.Quality)Random.Range(0, count);
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					eq.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}

		// Removes this component after one run, even when itemIDs is empty.
		Destroy(this);
	}
}
