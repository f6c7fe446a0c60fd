// Stand-in for Unity IAP (UnityEngine.Purchasing, outside code): the store; nothing is paid unless a test's own call sets a purchase.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class Store
    {
        private static readonly HashSet<string> purchased = new HashSet<string>();

        public static bool HasReceipt(string productId)
        {
            return purchased.Contains(productId);
        }

        // Only a test's own call sets or withdraws a purchase.
        public static void SetPurchasedForTest(string productId, bool bought)
        {
            if (bought) purchased.Add(productId);
            else purchased.Remove(productId);
        }
    }
}
