// Stand-in for Soomla Store (the in-app billing service): balances per item id kept in PlayerPrefs as on the device; a market purchase answers unpaid and gives nothing.
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	public static class StoreInventory
	{
		// Host: the item ids the game asked the market for, in order.
		public static List<string> PurchaseRequests = new List<string>();

		public static void GiveItem(string itemId, int amount)
		{
			PlayerPrefs.SetInt(Key(itemId), GetItemBalance(itemId) + amount);
		}

		public static int GetItemBalance(string itemId)
		{
			return PlayerPrefs.GetInt(Key(itemId));
		}

		public static void BuyItem(string itemId)
		{
			PurchaseRequests.Add(itemId);
		}

		static string Key(string itemId)
		{
			return "soomla_balance_" + itemId;
		}
	}

	public class VirtualCurrencyPack
	{
		public string ItemId;

		public VirtualCurrencyPack(string itemId)
		{
			ItemId = itemId;
		}
	}
}
