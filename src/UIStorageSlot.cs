using UnityEngine;

/// <summary>
/// This script adds drag & drop functionality to the UI items it's attached to, making it an integral part of inventories.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot = 0;

	// Returns the item that this slot should be observing
	override protected InvGameItem observedItem
	{
		// With no storage assigned, the slot shows no item.
		get { return (storage != null) ? storage.GetItem(slot) : null; }
	}

	// Want to replace it with another item? Handle it here.
	override protected InvGameItem Replace (InvGameItem item)
	{
		// Without storage, the offered item is returned unchanged, so it is not lost.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
