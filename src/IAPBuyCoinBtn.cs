/*
 * Starts a GoogleIAB purchase of the PurchaseItemID set on this component.
 */
using UnityEngine;

public class IAPBuyCoinBtn : MonoBehaviour {
	public	string	PurchaseItemID;
	/*
	 * 购买指定物品ID
	 */
	public void purchaseItem()
	{
		GoogleIAB.purchaseProduct(PurchaseItemID);
	}
}
