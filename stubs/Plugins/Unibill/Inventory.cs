// Stand-in for Unibill's inventory reader: the product list in Resources/unibillInventory.json.txt.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Unibill
{
    /// <summary>
    /// Parses the shop's inventory, a JSON object with an "items" array whose entries hold "id",
    /// "name", "purchaseType" (Consumable or NonConsumable), "price", "currency" and, for coin
    /// packs, "amount".
    /// </summary>
    internal static class Inventory
    {
        public static List<PurchasableItem> Parse(string json)
        {
            JsonSerializerOptions options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = true;
            InventoryFile file = JsonSerializer.Deserialize<InventoryFile>(json, options);
            if (file == null || file.Items == null)
            {
                throw new FormatException("The inventory has no \"items\" array.");
            }

            List<PurchasableItem> items = new List<PurchasableItem>();
            foreach (InventoryEntry entry in file.Items)
            {
                if (string.IsNullOrEmpty(entry.Id))
                {
                    throw new FormatException("An inventory item has no \"id\".");
                }
                PurchaseType type = (PurchaseType)Enum.Parse(typeof(PurchaseType), entry.PurchaseType, true);
                items.Add(new PurchasableItem(entry.Id, entry.Name, type, entry.Price, entry.Currency, entry.Amount));
            }
            return items;
        }

        private class InventoryFile
        {
            public List<InventoryEntry> Items { get; set; }
        }

        private class InventoryEntry
        {
            public string Id { get; set; }
            public string Name { get; set; }
            public string PurchaseType { get; set; }
            public decimal Price { get; set; }
            public string Currency { get; set; }
            public int Amount { get; set; }
        }
    }
}
