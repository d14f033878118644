// Stand-in for OpenIAB (OnePF): billing starts and is supported, and every purchase is answered
// unpaid through purchaseFailedEvent. Only a test's own call may set Paid.
using System;
using System.Collections.Generic;

namespace OnePF
{
	public enum OptionsVerifyMode { VERIFY_EVERYTHING, VERIFY_SKIP, VERIFY_ONLY_KNOWN }
	public enum SearchStrategy { INSTALLER, BEST_FIT, INSTALLER_THEN_BEST_FIT }

	public class Options
	{
		public const int INVENTORY_CHECK_TIMEOUT_MS = 10000;
		public const int DISCOVER_TIMEOUT_MS = 5000;
		public int checkInventoryTimeoutMs = INVENTORY_CHECK_TIMEOUT_MS;
		public int discoveryTimeoutMs = DISCOVER_TIMEOUT_MS;
		public bool checkInventory = true;
		public OptionsVerifyMode verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING;
		public string[] prefferedStoreNames = new string[0];
		public string[] availableStoreNames = new string[0];
		public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
		public SearchStrategy storeSearchStrategy = SearchStrategy.INSTALLER;
	}

	public class Purchase
	{
		public string Sku { get; internal set; }
	}

	public class Inventory { }

	public static class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "com.google.play";
		public const string STORE_AMAZON = "com.amazon.apps";
	}

	public static class OpenIABEventManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<Inventory> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<Purchase> purchaseSucceededEvent;
		public static event Action<int, string> purchaseFailedEvent;
		public static event Action<Purchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
		internal static void PurchaseSucceeded(Purchase p) { purchaseSucceededEvent?.Invoke(p); }
		internal static void PurchaseFailed(int code, string message) { purchaseFailedEvent?.Invoke(code, message); }
		internal static void ConsumeSucceeded(Purchase p) { consumePurchaseSucceededEvent?.Invoke(p); }
	}

	public static class OpenIAB
	{
		static readonly Dictionary<string, string> skus = new Dictionary<string, string>();
		/// <summary>Set by a test only: the store then answers paid.</summary>
		public static bool Paid;

		public static void mapSku(string sku, string storeName, string storeSku) { skus[storeName + "/" + sku] = storeSku; }
		/// <summary>
		/// Ignores the options and raises billingSupportedEvent at once; the real init first
		/// connects to a store and may raise billingNotSupportedEvent instead.
		/// </summary>
		public static void init(Options options) { OpenIABEventManager.BillingSupported(); }
		public static void purchaseProduct(string sku, string developerPayload)
		{
			if (Paid) OpenIABEventManager.PurchaseSucceeded(new Purchase { Sku = sku });
			else OpenIABEventManager.PurchaseFailed(6, "Purchase not paid: the store stand-in answers every purchase unpaid");
		}
		/// <summary>
		/// Reports success at once without any store call, so a consume never fails here.
		/// </summary>
		public static void consumeProduct(Purchase purchase) { OpenIABEventManager.ConsumeSucceeded(purchase); }
	}
}
