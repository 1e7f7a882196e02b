// Stand-in for NGUI's inventory example: item database, equipment, storage and drag-and-drop slots.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class InvBaseItem
{
    public enum Slot
    {
        None,
        Weapon,
        Shield,
        Body,
        Shoulders,
        Bracers,
        Boots,
        Trinket,
        _LastDoNotUse
    }

    public int id16;
    public string name;
    public Slot slot;
    public int minItemLevel = 1;
    public int maxItemLevel = 50;
    public GameObject attachment;
}

public class InvGameItem
{
    public enum Quality
    {
        Broken,
        Worn,
        Sturdy,
        Fine,
        Superior,
        Epic,
        Legendary,
        Lazy
    }

    public readonly InvBaseItem baseItem;
    public Quality quality = Quality.Sturdy;
    public int itemLevel = 1;

    /// <summary>
    /// The id is discarded here, while NGUI's InvGameItem keeps it as the item's base item id.
    /// </summary>
    public InvGameItem(int id, InvBaseItem bi)
    {
        baseItem = bi;
    }
}

public class InvDatabase : MonoBehaviour
{
    private static readonly List<InvDatabase> active = new List<InvDatabase>();

    public int databaseID;
    public List<InvBaseItem> items = new List<InvBaseItem>();

    static InvDatabase()
    {
        Engine.OnReset += () => active.Clear();
    }

    public static InvDatabase[] list
    {
        get
        {
            active.RemoveAll(db => db == null);
            return active.ToArray();
        }
    }

    private void OnEnable()
    {
        if (!active.Contains(this))
        {
            active.Add(this);
        }
    }

    private void OnDisable()
    {
        active.Remove(this);
    }

    public static InvBaseItem FindByID(int id32)
    {
        int dbID = (id32 >> 16) & 0xFFFF;
        int itemID = id32 & 0xFFFF;
        foreach (InvDatabase db in list)
        {
            if (db.databaseID != dbID)
            {
                continue;
            }
            foreach (InvBaseItem item in db.items)
            {
                if (item != null && item.id16 == itemID)
                {
                    return item;
                }
            }
        }
        return null;
    }
}

public class InvEquipment : MonoBehaviour
{
    private readonly InvGameItem[] mItems = new InvGameItem[(int)InvBaseItem.Slot._LastDoNotUse - 1];

    public InvGameItem Equip(InvGameItem item)
    {
        if (item == null || item.baseItem == null)
        {
            return item;
        }
        return Replace(item.baseItem.slot, item);
    }

    public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
    {
        int index = (int)slot - 1;
        // Slot None, or an out-of-range slot, hands the item back silently in this stub; NGUI's
        // InvEquipment logs a warning when an item has no slot to equip into.
        if (index < 0 || index >= mItems.Length || (item != null && (item.baseItem == null || item.baseItem.slot != slot)))
        {
            return item;
        }
        InvGameItem previous = mItems[index];
        mItems[index] = item;
        GameObject model = item != null ? item.baseItem.attachment : null;
        foreach (MonoBehaviour point in GetComponentsInChildren<MonoBehaviour>())
        {
            Type type = point.GetType();
            FieldInfo pointSlot = type.Name == "InvAttachmentPoint" ? type.GetField("slot") : null;
            MethodInfo attach = pointSlot != null ? type.GetMethod("Attach", new[] { typeof(GameObject) }) : null;
            if (attach != null && (InvBaseItem.Slot)pointSlot.GetValue(point) == slot)
            {
                // Only Attach is called here; NGUI's equipment also tints the attached model's
                // renderer with the base item's colour.
                Engine.Guard(() => attach.Invoke(point, new object[] { model }));
            }
        }
        return previous;
    }

    public InvGameItem GetItem(InvBaseItem.Slot slot)
    {
        int index = (int)slot - 1;
        return index >= 0 && index < mItems.Length ? mItems[index] : null;
    }
}

public class UIItemStorage : MonoBehaviour
{
    public int maxItemCount = 8;

    private readonly List<InvGameItem> mItems = new List<InvGameItem>();

    public InvGameItem GetItem(int slot)
    {
        return slot >= 0 && slot < mItems.Count ? mItems[slot] : null;
    }

    public InvGameItem Replace(int slot, InvGameItem item)
    {
        if (slot < 0 || slot >= maxItemCount)
        {
            return item;
        }
        while (mItems.Count <= slot)
        {
            mItems.Add(null);
        }
        InvGameItem previous = mItems[slot];
        mItems[slot] = item;
        return previous;
    }
}

public abstract class UIItemSlot : MonoBehaviour
{
    private static InvGameItem mDraggedItem;

    static UIItemSlot()
    {
        Engine.OnReset += () => mDraggedItem = null;
    }

    public static InvGameItem draggedItem
    {
        get { return mDraggedItem; }
    }

    protected abstract InvGameItem observedItem { get; }

    protected abstract InvGameItem Replace(InvGameItem item);

    /// <summary>
    /// Only the swap with the dragged item happens here; NGUI's item slot also plays a grab or
    /// place sound and updates the drag cursor.
    /// </summary>
    protected void OnClick()
    {
        if (mDraggedItem != null)
        {
            mDraggedItem = Replace(mDraggedItem);
        }
        else if (observedItem != null)
        {
            mDraggedItem = Replace(null);
        }
    }
}
