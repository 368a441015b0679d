// Stand-in for Unibill's product kind (PurchaseType).
/// <summary>
/// Consumable products can be bought again and again (coin packs); non-consumable ones once
/// (world unlocks).
/// </summary>
public enum PurchaseType
{
    Consumable,
    NonConsumable
}
