using Billing;

namespace Stores
{
    public static class Purchaser
    {
        public const string kProductIDNoAD = "noads";

        /// <summary>
        /// True only when the store holds a receipt for that product.
        /// </summary>
        public static bool IsBought(string productId)
        {
            return Store.HasReceipt(productId);
        }
    }
}
