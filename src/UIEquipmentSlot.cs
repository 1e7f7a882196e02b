using UnityEngine;

/// <summary>
/// This script adds drag & drop functionality to the UI items it's attached to, making it an integral part of inventories.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	// Returns the item that this slot should be observing
	override protected InvGameItem observedItem
	{
		// With no equipment assigned, the slot shows no item.
		get { return (equipment != null) ? equipment.GetItem(slot) : null; }
	}

	// Want to replace it with another item? Handle it here.
	override protected InvGameItem Replace (InvGameItem item)
	{
		// Without equipment, the offered item is returned unchanged, so it is not lost.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
