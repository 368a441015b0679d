/*
 * Connects the shop screen to the Unibill purchase library. Start caches the game status and UI,
 * then InitializeUnibill subscribes the handlers and starts the biller. When the biller is ready,
 * each pack row gets its price, name and coin count. A purchase adds coins or unlocks worlds,
 * saves, sets the static fields of BuyConfirmationPopup and loads that popup. World unlocks are
 * derived from purchase counts, both after a purchase and after restoring transactions, and
 * OnDestroy removes the handlers.
 */
using UnityEngine;

using Unibill;
using UnityEngine.UI;

public class InApps : MonoBehaviour 
{
	#region Variables
	
	private GameStatus gameStatus;
	private SavedProperties savedProperties;
	private IMultilanguage textManager;

	private Text connectingLabel;
	/// <summary>
	/// Parent of the pack rows; each child is named after a product id, so FindChild(product.Id)
	/// finds its row.
	/// </summary>
	private Transform packs;


	#endregion Variables
	
	#region Utility
	private void Start()
	{
		gameStatus = GameManager.Instance.GetGameStatus();
		savedProperties = GameManager.Instance.GetGameStatus().savedProperties;
		connectingLabel = transform.FindChild("Connecting Label").GetComponent<Text>();
		
		packs = transform.FindChild("Packs");

		textManager = GameManager.Instance.GetTextmanager();
		InitializeUnibill();

	}

	void InitializeUnibill()
	{
		// Without the inventory resource, no handlers are added and Unibill is never initialised.
		if (null == Resources.Load ("unibillInventory.json"))
		{
			DebugMessages.Write("You must define your purchasable inventory within the inventory editor!");
			return;
		}

		// Create event handlers.
		Unibiller.onBillerReady += onBillerReady;
		Unibiller.onTransactionsRestored += onTransactionsRestored;
		Unibiller.onPurchaseCancelled += onCancelled;
		Unibiller.onPurchaseFailed += onFailed;
		Unibiller.onPurchaseCompleteEvent += onPurchased;
		
		// Kick off the initialisation process.
		Unibiller.Initialise();
	}
	
	// Event handlers
	public void onBillerReady(UnibillState state)
	{

		// The connecting label is cleared only on success; the pack labels are updated in either
		// case.
		if(state == UnibillState.SUCCESS)
		{
			connectingLabel.text = string.Empty;
		}

		UpdateNonConsumablLabels();

		foreach(PurchasableItem product in Unibiller.AllPurchasableItems)
		{
			
			// The price keeps at most two decimals and is followed by the ISO currency code, so
			// 1.5 with USD shows "1.5 USD".
			packs.FindChild(product.Id).GetComponent<Pack>().price.text = product.priceInLocalCurrency.ToString("0.##") + " " + product.isoCurrencySymbol; 
			packs.FindChild(product.Id).GetComponent<Pack>().label.text = product.name;

			string coinsText = string.Empty;

			// Only ids with this prefix show a coin amount; every other pack gets an empty coins
			// text.
			if(product.Id.StartsWith("gunrider.coins"))
			{
				coinsText = Unibiller.GetAmountPerItem(product.Id) + " " + textManager.GetText("coins");
			}

			packs.FindChild(product.Id).GetComponent<Pack>().coins.text = coinsText;

		}
		

	}

	
	public static void onTransactionsRestored(bool success)
	{
		Debug.Log("Transactions restored." + success);

		if(success)
		{
			UpdateNonConsumables();
		}


		
	}

	/// <summary>
	/// Static so that the restore callback can call it. It sets the world flags from purchase
	/// counts and raises levelsDone to at least 10 for world 2 and 20 for world 3, never lowering
	/// it. For example, 14 levels with world 3 bought becomes 20. It then saves.
	/// </summary>
	public static void UpdateNonConsumables()
	{
		GameManager.Instance.GetGameStatus().savedProperties.world2Unlocked = Unibiller.GetPurchaseCount("gunrider.world2") > 0 ;
		GameManager.Instance.GetGameStatus().savedProperties.world3Unlocked = Unibiller.GetPurchaseCount("gunrider.world3") > 0 ;
		
		if(GameManager.Instance.GetGameStatus().savedProperties.world2Unlocked)
			GameManager.Instance.GetGameStatus().savedProperties.levelsDone = Mathf.Max(10, GameManager.Instance.GetGameStatus().savedProperties.levelsDone);
		
		if(GameManager.Instance.GetGameStatus().savedProperties.world3Unlocked)
			GameManager.Instance.GetGameStatus().savedProperties.levelsDone = Mathf.Max(20, GameManager.Instance.GetGameStatus().savedProperties.levelsDone);

		GameManager.Instance.GetGameStatus().SaveGameStatus();

	}
	
	private void onPurchased(PurchaseEvent e)
	{
		Debug.Log("Purchase OK: " + e.PurchasedItem.Id);
		Debug.Log("Receipt: " + e.Receipt);
		
		Debug.Log(string.Format("{0} has now been purchased {1} times.", 
		      e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));
		
		// Replaced by the inventory amount for consumables; for non-consumables the prize comes
		// from the id instead.
		int amount = 1000;

		// Consumable item was purchased.
		if (e.PurchasedItem.PurchaseType == PurchaseType.Consumable) 
		{
			
			// Increment our stored currency by X, where X is specified in the unibill inventory editor.
			amount = Unibiller.GetAmountPerItem(e.PurchasedItem.Id);
			savedProperties.coins += amount;

			GA.API.Business.NewEvent("Success Purchase" + e.PurchasedItem.Id.ToString(), e.PurchasedItem.isoCurrencySymbol, 1);

		}
		else
		{
			UpdateNonConsumables();
			UpdateNonConsumablLabels();
			GA.API.Business.NewEvent("Unlock World Shop:" + e.PurchasedItem.Id.ToString(), e.PurchasedItem.isoCurrencySymbol, 1);

		}

		savedProperties.hasBoughtSomething = true;
		gameStatus.SaveGameStatus();

		// These static fields must be set before LoadPopup, because the popup reads them when it
		// initializes.
		BuyConfirmationPopup.unlockedWorld = e.PurchasedItem.PurchaseType == PurchaseType.NonConsumable;

		if(BuyConfirmationPopup.unlockedWorld)
		{
			// Uses the last character of the id, so an id ending in "3" gives the prize "3".
			BuyConfirmationPopup.prize = e.PurchasedItem.Id.Substring(e.PurchasedItem.Id.Length - 1);
		}else{
			BuyConfirmationPopup.prize = amount.ToString();
		}

		GameManager.Instance.GetAssetLoader().LoadPopup(PopupNames.BuyConfirmationPopup,ShopController.instance.gameObject);
	}
	
	private void onCancelled(PurchasableItem item)
	{
		Debug.Log("Purchase cancelled: " + item.Id);
	}

	/// <summary>
	/// Removes the handlers from Unibill's static events so that callbacks no longer reach a
	/// destroyed shop.
	/// </summary>
	private void OnDestroy()
	{
		Unibiller.onBillerReady -= onBillerReady;
		Unibiller.onTransactionsRestored -= onTransactionsRestored;
		Unibiller.onPurchaseCancelled -= onCancelled;
		Unibiller.onPurchaseFailed -= onFailed;
		Unibiller.onPurchaseCompleteEvent -= onPurchased;
	}

	private void onFailed(PurchasableItem item)
	{

	}

	/// <summary>
	/// Disables each non-consumable pack bought at least once and hides its price background.
	/// </summary>
	private void UpdateNonConsumablLabels()
	{
		foreach(PurchasableItem product in Unibiller.AllNonConsumablePurchasableItems)
		{
			if(Unibiller.GetPurchaseCount(product) > 0)
			{
				packs.FindChild(product.Id).GetComponent<Button>().interactable = false;
				packs.FindChild(product.Id).FindChild("PriceBg").gameObject.SetActive(false);
			}
		}
	}
	#endregion Utility
}
