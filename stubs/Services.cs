// Stand-ins for the outside services (no ad network or app store is reached from these machines):
// the ad service only records whether its banner shows; the store answers unpaid, holding a receipt
// only where a test's own call gave it one.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool bannerShowing { get; private set; }
        public static void ShowBanner() => bannerShowing = true;
        public static void HideBanner() => bannerShowing = false;
    }
}

namespace Billing
{
    public static class Store
    {
        /// <summary>The products sold: empty, unless a test's own call adds one.</summary>
        public static readonly HashSet<string> receipts = new HashSet<string>();
        public static bool HasReceipt(string productId) => receipts.Contains(productId);
    }
}
