// Stand-in for the platform's app store (Google Play billing): the product catalog (prices from
// products.txt beside the program, "ProductId|Price" rows, header first) and purchases. A purchase
// always comes back unpaid; only a test's own call to SetPaidForTest makes the next purchase of a
// product paid.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Store
{
    static Dictionary<string, string> prices;
    static readonly HashSet<string> paidForTest = new HashSet<string>();

    static Store() { EngineLoop.ResetHooks += () => paidForTest.Clear(); }

    public static string GetLocalizedPrice(string productId)
    {
        if (prices == null)
        {
            prices = new Dictionary<string, string>();
            var file = Path.Combine(AppContext.BaseDirectory, "Store", "products.txt");
            if (File.Exists(file))
                foreach (var line in File.ReadAllLines(file)[1..])
                {
                    var cells = line.Split('|');
                    if (cells.Length == 2) prices[cells[0]] = cells[1];
                }
        }
        return productId != null && prices.TryGetValue(productId, out var price) ? price : "";
    }

    // The store answers on a later frame, as a billing service does.
    public static void Purchase(string productId, Action<bool> done)
    {
        bool paid = productId != null && paidForTest.Remove(productId);
        Debug.Log("Store: purchase " + productId + (paid ? " paid" : " not paid"));
        EngineLoop.RunOnMainThread(() => done(paid));
    }

    public static void SetPaidForTest(string productId) => paidForTest.Add(productId);
}
