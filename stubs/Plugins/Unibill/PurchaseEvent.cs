// Stand-in for Unibill's completed purchase notice (PurchaseEvent).
/// <summary>
/// A purchase that went through: the product and the store's receipt.
/// </summary>
public class PurchaseEvent
{
    internal PurchaseEvent(PurchasableItem purchasedItem, string receipt)
    {
        PurchasedItem = purchasedItem;
        Receipt = receipt;
    }

    public PurchasableItem PurchasedItem { get; private set; }

    public string Receipt { get; private set; }
}
