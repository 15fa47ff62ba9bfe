// Stands in for the app store's in-app purchasing: the store's catalogue of prices, products
// registered by id, an initialise call answering the listener, and a purchase that answers
// "not paid" unless test code sets PaymentAnswer. Printed with "[Store]".
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.Purchasing
{
	public interface IStoreListener
	{
		void OnStoreReady();
		void OnPurchasePaid(string productId);
		void OnPurchaseNotPaid(string productId);
	}

	public static class Store
	{
		// The one hook for tests: whether a purchase of this product gets paid. Nothing else sets it.
		public static Func<string, bool> PaymentAnswer = id => false;

		// The store's catalogue: the price set for each product id, in US dollars.
		private static readonly Dictionary<string, decimal> s_catalogue = new Dictionary<string, decimal>
		{
			{ "coin_000", 0.99m },
			{ "coin_001", 1.99m },
			{ "coin_002", 3.99m },
			{ "coin_003", 7.99m },
			{ "coin_004", 15.99m },
			{ "coin_005", 29.99m },
		};

		private static readonly HashSet<string> s_registered = new HashSet<string>();
		private static IStoreListener s_listener;

		public static void Initialize(string[] productIds, IStoreListener listener)
		{
			s_listener = listener;
			foreach (string id in productIds)
			{
				if (s_catalogue.ContainsKey(id))
				{
					s_registered.Add(id);
				}
			}
			Console.WriteLine("[Store] ready: " + s_registered.Count + " products");
			listener.OnStoreReady();
		}

		public static string GetLocalizedPrice(string productId)
		{
			if (!s_registered.Contains(productId))
			{
				return string.Empty;
			}
			return "$" + s_catalogue[productId].ToString("0.00", CultureInfo.InvariantCulture);
		}

		public static void Purchase(string productId)
		{
			bool bPaid = s_registered.Contains(productId) && PaymentAnswer(productId);
			Console.WriteLine("[Store] " + productId + " " + GetLocalizedPrice(productId) + (bPaid ? " paid" : " not paid"));

			if (s_listener == null)
			{
				return;
			}
			if (bPaid)
			{
				s_listener.OnPurchasePaid(productId);
			}
			else
			{
				s_listener.OnPurchaseNotPaid(productId);
			}
		}
	}
}
