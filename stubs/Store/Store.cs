// Stand-in for the billing store (TelraTia.UnityIAP): products come from Resources/Store/Catalog; it answers unpaid,
// and only a test's own Purchase or RestorePurchases call buys or restores.
using System;
using System.Collections.Generic;
using System.Linq;
using TelraTia.UnityIAP.Products;
using UnityEngine;

namespace TelraTia.UnityIAP
{
    public class Store : MonoBehaviour
    {
        public static event Action<StoreProduct> PurchaseSucceeded;
        public static event Action PurchaseRestoreSucceeded;

        public List<NonConsumableStoreProduct> NonConsumables;
        public List<StoreProduct> Consumables;

        public IList<StoreProduct> Products => NonConsumables.Concat(Consumables).ToList();

        private void Awake() => JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("Store/Catalog").text, this);

        public StoreProduct GetProduct(string id) => Products.FirstOrDefault(p => p.ID == id);
        public IList<T> GetProductsOfType<T>() where T : StoreProduct => Products.OfType<T>().ToList();

        public void Purchase(string id)
        {
            var product = GetProduct(id);
            product.IsPurchased = true;
            PurchaseSucceeded?.Invoke(product);
        }

        public void RestorePurchases() => PurchaseRestoreSucceeded?.Invoke();
    }

    public static class StoreUtility
    {
        public static bool IsAnyProductPurchased()
        {
            var store = UnityEngine.Object.FindObjectOfType<Store>();
            return store != null && store.Products.Any(p => p.IsPurchased);
        }
    }
}

namespace TelraTia.UnityIAP.Products
{
    [Serializable]
    public class StoreProduct
    {
        public enum eType
        {
            Consumable,
            NonConsumable
        }

        public string ID;
        public bool ShouldDisplayDiscounts;
        public bool IsOnSale;

        public bool IsPurchased { get; internal set; }
        public virtual eType Type => eType.Consumable;
    }

    [Serializable]
    public class NonConsumableStoreProduct : StoreProduct
    {
        public override eType Type => eType.NonConsumable;
    }
}
