/*
 * Mirrors the inventory for serialization as nested arrays: inventory, then its items, then each
 * item's use counts with other items. The parameterless constructors serve deserialization, while
 * the sized constructors allocate arrays of nulls that the caller fills slot by slot.
 */
using UnityEngine;

/// <summary>
/// Estructuras de clases que incluyen los 
/// inventarios a guardar.
/// </summary>
[System.Serializable]
public class MAUSaveInventory
{
		public int inventoryID;
		public MAUSaveInventoryItem[] items;

		public MAUSaveInventory ()
		{
				
		}

		public MAUSaveInventory (int inventoryID, int numberOfItems)
		{
				this.inventoryID = inventoryID;
				// The caller must fill all numberOfItems slots, or nulls stay in the saved data.
				this.items = new MAUSaveInventoryItem[numberOfItems];
		}
}

[System.Serializable]
public class MAUSaveInventoryItem
{
		public string itemName;
		public MAUSaveInventoryItemTimesUsedWith[] timesUsedWith;

		public MAUSaveInventoryItem ()
		{
				
		}

		public MAUSaveInventoryItem (string itemName, int numberOfItemTimesUsedWith)
		{
				this.itemName = itemName;
				// A count of zero yields an empty array rather than null.
				this.timesUsedWith = new MAUSaveInventoryItemTimesUsedWith[numberOfItemTimesUsedWith];
		}
}

[System.Serializable]
public class MAUSaveInventoryItemTimesUsedWith
{
		public string otherItemName;
		public int usedTimes;

		public MAUSaveInventoryItemTimesUsedWith ()
		{
				
		}

		public MAUSaveInventoryItemTimesUsedWith (string otherItemName, int usedTimes)
		{
				this.otherItemName = otherItemName;
				this.usedTimes = usedTimes;
		}
}
