/*
 * Sells the packs listed in inAppProducts. PurchaseProduct raises purchasingProduct and asks the
 * store for a product by its index. The store's answer comes back through PurchaseAnswered, which
 * matches it to a product by store id and raises successfulPurchase or failedPurchase. The busy
 * flag on Game is set before the request and cleared on every answer.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Singleton that buys folkstone packs from the store. While the store is asked, ispurchasing is
/// set; a paid answer adds the pack's folkstones to the player's gold.
/// </summary>
public class IAP : MonoBehaviour {

	private static IAP manager;
	public List<InAppProduct> inAppProducts = new List<InAppProduct>();

	public delegate void SuccessfulPurchase(string premiumType);
	public static event SuccessfulPurchase successfulPurchase;
	public delegate void PurchaseEvent();
	public static event PurchaseEvent cancelledPurchase;
	public static event PurchaseEvent failedPurchase;
	public static event PurchaseEvent purchasingProduct;

	public static IAP Manager{
		get{
			if(manager == null){
				manager = FindObjectOfType(typeof(IAP)) as IAP;

				if(manager == null){
					manager = ((GameObject)Instantiate(Resources.Load("System/IAPManager", typeof(GameObject)))).GetComponent<IAP>();
					manager.gameObject.name = "IAPManager";
				}
			}

			return manager;
		}
	}

	public void Awake(){
		DontDestroyOnLoad(gameObject);
		if(manager == null){
			manager = this;
		}
	}

	/// <summary>
	/// i is a position in inAppProducts and must be in range.
	/// </summary>
	public void PurchaseProduct(int i){
		Game.Manager.ispurchasing = true;
		if(purchasingProduct != null){
			purchasingProduct();
		}
		Store.Purchase(inAppProducts[i].productId, PurchaseAnswered);
	}

	public void PurchaseAnswered(string productId, bool paid){
		Game.Manager.ispurchasing = false;
		InAppProduct product = inAppProducts.Find(p => p.productId == productId);
		// An unpaid answer, or a paid one for an id not in the list, counts as failed; a paid
		// 100-folkstone pack takes gold from 50 to 150.
		if(paid && product != null){
			Game.Manager.PlayerGold += product.FolkstonesValue;
			if(successfulPurchase != null){
				successfulPurchase(productId);
			}
		}else if(failedPurchase != null){
			failedPurchase();
		}
	}
}
