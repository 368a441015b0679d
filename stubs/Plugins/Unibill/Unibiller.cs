// Stand-in for Unibill's billing front (Unibiller): the products of the shipped inventory, and a
// store that never takes a payment.
using System;
using System.Collections.Generic;
using Unibill;
using UnityEngine;

/// <summary>
/// The shop's billing. Initialise reads the products from the TextAsset "unibillInventory.json".
/// No payment can be made here: every purchase ends in onPurchaseFailed and purchase counts stay
/// 0; a restore succeeds with nothing to restore. Only CompletePurchaseForTest marks a product
/// bought. Every answer comes back through the events before the call returns.
/// </summary>
public static class Unibiller
{
    private const string InventoryResource = "unibillInventory.json";

    private static PurchasableItem[] allItems = new PurchasableItem[0];
    private static PurchasableItem[] nonConsumableItems = new PurchasableItem[0];
    private static readonly Dictionary<string, int> purchaseCounts = new Dictionary<string, int>();

    public static event Action<UnibillState> onBillerReady;
    public static event Action<bool> onTransactionsRestored;
    public static event Action<PurchasableItem> onPurchaseFailed;
    public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
#pragma warning disable 0067 // declared for the subscribers; a purchase here fails rather than being cancelled
    public static event Action<PurchasableItem> onPurchaseCancelled;
#pragma warning restore 0067

    /// <summary>
    /// Every product, in inventory order; empty until Initialise has read the inventory.
    /// </summary>
    public static PurchasableItem[] AllPurchasableItems
    {
        get { return allItems; }
    }

    /// <summary>
    /// The non-consumable products, in inventory order.
    /// </summary>
    public static PurchasableItem[] AllNonConsumablePurchasableItems
    {
        get { return nonConsumableItems; }
    }

    /// <summary>
    /// Reads the inventory (the first time) and reports onBillerReady: SUCCESS, or CRITICAL_ERROR
    /// when the inventory is missing or unreadable.
    /// </summary>
    public static void Initialise()
    {
        if (allItems.Length == 0)
        {
            TextAsset inventory = Resources.Load(InventoryResource) as TextAsset;
            if (inventory == null)
            {
                Debug.LogError("Unibiller: no inventory TextAsset \"" + InventoryResource + "\" in Resources.");
                TriggerBillerReadyEvent(UnibillState.CRITICAL_ERROR);
                return;
            }
            try
            {
                List<PurchasableItem> items = Inventory.Parse(inventory.text);
                allItems = items.ToArray();
                nonConsumableItems = items.FindAll(item => item.PurchaseType == PurchaseType.NonConsumable).ToArray();
            }
            catch (Exception e)
            {
                Debug.LogError("Unibiller: the inventory cannot be read: " + e.Message);
                TriggerBillerReadyEvent(UnibillState.CRITICAL_ERROR);
                return;
            }
        }
        TriggerBillerReadyEvent(UnibillState.SUCCESS);
    }

    /// <summary>
    /// Starts buying the product with this id. No payment can be made, so it ends in
    /// onPurchaseFailed. An id that is not in the inventory is only logged.
    /// </summary>
    public static void initiatePurchase(string productId)
    {
        PurchasableItem item = Find(productId);
        if (item == null)
        {
            Debug.LogError("Unibiller: unknown product \"" + productId + "\".");
            return;
        }
        Debug.Log("Unibiller: the purchase of " + productId + " was not paid.");
        if (onPurchaseFailed != null)
        {
            onPurchaseFailed(item);
        }
    }

    /// <summary>
    /// Asks the store for the non-consumables bought before. The request succeeds; the store has
    /// no purchases to give back, so no count changes.
    /// </summary>
    public static void restoreTransactions()
    {
        if (onTransactionsRestored != null)
        {
            onTransactionsRestored(true);
        }
    }

    public static int GetPurchaseCount(string productId)
    {
        int count;
        return purchaseCounts.TryGetValue(productId, out count) ? count : 0;
    }

    public static int GetPurchaseCount(PurchasableItem item)
    {
        return GetPurchaseCount(item.Id);
    }

    /// <summary>
    /// How much of the game's currency one purchase of the product gives, as the inventory says;
    /// 0 for a product without an amount or not in the inventory.
    /// </summary>
    public static int GetAmountPerItem(string productId)
    {
        PurchasableItem item = Find(productId);
        return item == null ? 0 : item.AmountPerItem;
    }

    /// <summary>
    /// For tests only; nothing in the game calls it. Marks the product bought once more and raises
    /// onPurchaseCompleteEvent, as a paid purchase would. Needs Initialise first.
    /// </summary>
    public static void CompletePurchaseForTest(string productId)
    {
        PurchasableItem item = Find(productId);
        if (item == null)
        {
            throw new ArgumentException("Unibiller: unknown product \"" + productId + "\".", "productId");
        }
        purchaseCounts[productId] = GetPurchaseCount(productId) + 1;
        if (onPurchaseCompleteEvent != null)
        {
            onPurchaseCompleteEvent(new PurchaseEvent(item, "test-receipt:" + productId + ":" + purchaseCounts[productId]));
        }
    }

    /// <summary>
    /// For tests only: forgets every completed purchase, as for a store account that never paid.
    /// </summary>
    public static void ClearPurchasesForTest()
    {
        purchaseCounts.Clear();
    }

    private static PurchasableItem Find(string productId)
    {
        return Array.Find(allItems, item => item.Id == productId);
    }

    private static void TriggerBillerReadyEvent(UnibillState state)
    {
        if (onBillerReady != null)
        {
            onBillerReady(state);
        }
    }
}
