// Stand-in for Unibill's product (PurchasableItem), as read from the shipped inventory.
/// <summary>
/// One product of the shop. The price is the one written in the inventory, in its currency.
/// </summary>
public class PurchasableItem
{
    internal PurchasableItem(string id, string name, PurchaseType purchaseType, decimal price,
                             string currency, int amountPerItem)
    {
        Id = id;
        this.name = name;
        PurchaseType = purchaseType;
        priceInLocalCurrency = price;
        isoCurrencySymbol = currency;
        AmountPerItem = amountPerItem;
    }

    public string Id { get; private set; }

    public string name { get; private set; }

    public PurchaseType PurchaseType { get; private set; }

    public decimal priceInLocalCurrency { get; private set; }

    public string isoCurrencySymbol { get; private set; }

    // How much of the game's currency one purchase gives (coin packs); 0 for the others.
    internal int AmountPerItem { get; private set; }

    public override string ToString()
    {
        return Id;
    }
}
