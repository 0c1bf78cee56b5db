// Stand-in for Unibill (in-app billing): products come from Resources/unibill_products.txt; a purchase never
// completes (it fails: unpaid) unless a test completes it; a restore reports what a test set.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Unibill;

public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
	public static event Action<PurchaseFailedEvent> onPurchaseFailed;
	public static event Action<bool> onTransactionsRestored;

	private static PurchasableItem[] sItems;
	private static readonly Dictionary<string, int> sCounts = new Dictionary<string, int>();

	/// <summary>For tests: whether a restore succeeds, and the product ids it gives back.</summary>
	public static bool TestRestoreSucceeds;
	public static readonly List<string> TestRestoredIds = new List<string>();

	/// <summary>Every product of the data file: one a line, "id,type,price,title".</summary>
	public static PurchasableItem[] AllPurchasableItems
	{
		get
		{
			if (sItems == null)
			{
				sItems = File.ReadAllLines(DataFile("unibill_products.txt")).Where(l => l.Trim().Length > 0).Select(l =>
				{
					string[] f = l.Split(new[] { ',' }, 4);
					return new PurchasableItem
					{
						Id = f[0].Trim(),
						PurchaseType = (PurchaseType)Enum.Parse(typeof(PurchaseType), f[1].Trim()),
						localizedPriceString = f[2].Trim(),
						priceInLocalCurrency = decimal.Parse(Regex.Replace(f[2], "[^0-9.]", ""), CultureInfo.InvariantCulture),
						localizedTitle = f[3].Trim()
					};
				}).ToArray();
			}
			return sItems;
		}
	}

	public static PurchasableItem[] AllConsumablePurchasableItems { get { return AllPurchasableItems.Where(i => i.PurchaseType == PurchaseType.Consumable).ToArray(); } }
	public static PurchasableItem[] AllNonConsumablePurchasableItems { get { return AllPurchasableItems.Where(i => i.PurchaseType == PurchaseType.NonConsumable).ToArray(); } }

	public static void Initialise()
	{
		if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
	}

	public static PurchasableItem GetPurchasableItemById(string id) { return AllPurchasableItems.FirstOrDefault(i => i.Id == id); }

	public static int GetPurchaseCount(string id)
	{
		int n;
		return sCounts.TryGetValue(id, out n) ? n : 0;
	}

	/// <summary>Nobody pays: the purchase fails.</summary>
	public static void initiatePurchase(string id)
	{
		if (onPurchaseFailed != null) onPurchaseFailed(new PurchaseFailedEvent { PurchasedItem = GetPurchasableItemById(id), Message = "unpaid" });
	}

	public static void restoreTransactions()
	{
		if (TestRestoreSucceeds)
		{
			foreach (string id in TestRestoredIds)
			{
				TestCompletePurchase(id);
			}
		}
		if (onTransactionsRestored != null) onTransactionsRestored(TestRestoreSucceeds);
	}

	/// <summary>For tests only: completes a purchase of the product as if it were paid.</summary>
	public static void TestCompletePurchase(string id)
	{
		sCounts[id] = GetPurchaseCount(id) + 1;
		if (onPurchaseCompleteEvent != null) onPurchaseCompleteEvent(new PurchaseEvent { PurchasedItem = GetPurchasableItemById(id) });
	}

	/// <summary>Finds a data file in the Resources folder of the nearest folder above the running program.</summary>
	internal static string DataFile(string name)
	{
		for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
		{
			string path = Path.Combine(d.FullName, "Resources", name);
			if (File.Exists(path)) return path;
		}
		throw new FileNotFoundException(name);
	}
}

namespace Unibill
{
	public enum PurchaseType { Consumable, NonConsumable }

	public enum UnibillState { SUCCESS, CRITICAL_ERROR }

	public class PurchasableItem
	{
		public string Id;
		public PurchaseType PurchaseType;
		public string localizedPriceString;
		public decimal priceInLocalCurrency;
		public string localizedTitle;
	}

	public class PurchaseEvent
	{
		public PurchasableItem PurchasedItem;
	}

	public class PurchaseFailedEvent
	{
		public PurchasableItem PurchasedItem;
		public string Message;
	}
}
