/*
 * ZePurchaser buys the 10-lives product and passes the result to DigoLife, which adds the lives
 * and saves, or passes on the failure reason.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace Stores
{
    /// <summary>
    /// Покупки в магазине приложений.
    /// </summary>
    public class ZePurchaser : MonoBehaviour
    {
        public const string ProductLives10 = "com.ixradex.digo.lives10";

        // Asks the store for 10 lives
        public void BuyConsumableLives10()
        {
            Store.Purchase(ProductLives10, OnPurchased, OnPurchaseFailed);
        }

        private void OnPurchased(string productId)
        {
            DigoLife.OnBuy10Lives();
        }

        private void OnPurchaseFailed(string productId, string reason)
        {
            DigoLife.OnBuy10LivesFailed(reason);
        }
    }
}
