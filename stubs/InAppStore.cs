// Plain stand-in for the platform's in-app store (a billing service, not rebuilt): each product has its
// price text, and every purchase answers unpaid. Answer is the store's side of a purchase; only test
// code replaces it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace InAppBilling
{
	public static class Store
	{
		public static Func<string, bool> Answer = product => false;
		/// <summary> The price text of each product whose price the game asks for. </summary>
		public static readonly Dictionary<string, string> Prices = new Dictionary<string, string> { ["allcars"] = "4.99$", ["noads"] = "1.99$" };

		public static string Price(string product) => Prices[product];

		/// <summary> Asks the store for the product; onPaid is called only when it is paid. </summary>
		public static void Purchase(string product, Action<string> onPaid)
		{
			bool paid = Answer(product);
			Debug.Log("Store: " + product + (paid ? " paid" : " unpaid"));
			if (paid)
				onPaid(product);
		}
	}
}
