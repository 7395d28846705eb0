// Stand-in for Prime31's store plug-ins (IAP, GoogleIAB) and helpers (not the plug-ins). No store
// is reached: every purchase is answered unpaid, unless a test's own call sets testAnswersPaid.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public class MonoBehaviourGUI : MonoBehaviour { }

	public class IAPProduct
	{
		public string productId, title, price;
	}

	public static class IAP
	{
		/// <summary>Set only by a test's own call.</summary>
		public static bool testAnswersPaid;

		public static void init(string key) { Console.WriteLine("[store] IAP set up"); }

		/// <summary>Lists a product for each id asked; no price is known without a store.</summary>
		public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
		{
			Console.WriteLine("[store] product data asked for " + string.Join(", ", androidSkus));
			completionHandler(androidSkus.Select(id => new IAPProduct { productId = id, title = id, price = "-" }).ToList());
		}

		public static void purchaseConsumableProduct(string productId, Action<bool> completionHandler)
		{
			Console.WriteLine("[store] purchase of " + productId + " answered " + (testAnswersPaid ? "paid" : "unpaid"));
			completionHandler(testAnswersPaid);
		}
	}

	public static class GoogleIAB
	{
		public static void init(string publicKey) { Console.WriteLine("[store] Google billing set up"); }
		public static void purchaseProduct(string sku) { Console.WriteLine("[store] purchase of " + sku + " answered unpaid"); }
	}

	public static class Utils
	{
		/// <summary>The plug-in's debug dump; the stand-in writes none.</summary>
		public static void logObject(object obj) { }
	}
}
