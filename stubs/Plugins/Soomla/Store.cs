// Stand-in for the Soomla Store plug-in: the game's economy, balances in PlayerPrefs, store events, and an app store that answers unpaid.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public class VirtualItemNotFoundException : Exception
	{
		public VirtualItemNotFoundException(string itemId) : base("Virtual item was not found when searching with itemId=" + itemId) { }
	}

	public abstract class VirtualItem
	{
		public string Name, Description, ItemId;
		protected VirtualItem(string name, string description, string itemId) { Name = name; Description = description; ItemId = itemId; }
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
	}

	public abstract class PurchaseType { }

	public class MarketItem
	{
		public string ProductId, MarketTitle;
		public double Price;
		public MarketItem(string productId, double price) { ProductId = productId; Price = price; MarketTitle = productId; }
	}

	public class PurchaseWithMarket : PurchaseType
	{
		public MarketItem MarketItem;
		public PurchaseWithMarket(string productId, double price) { MarketItem = new MarketItem(productId, price); }
	}

	public abstract class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseType PurchaseType;
		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId) { PurchaseType = purchaseType; }
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		/// <summary>
		/// This pack carries no currency amount or currency ID, which Soomla's VirtualCurrencyPack
		/// constructor also takes.
		/// </summary>
		public VirtualCurrencyPack(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
	}

	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
	}

	public class EquippableVG : VirtualGood
	{
		public enum EquippingModel { LOCAL, CATEGORY, GLOBAL }
		public EquippingModel Equipping;
		public EquippableVG(EquippingModel equippingModel, string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { Equipping = equippingModel; }
	}

	public class UpgradeVG : VirtualGood
	{
		public UpgradeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
	}

	public class VirtualCategory
	{
		public string Name;
		/// <summary>
		/// The good IDs are dropped here, while Soomla's category keeps them as GoodItemIds.
		/// </summary>
		public VirtualCategory(string name, List<string> goodItemIds) { Name = name; }
	}

	public static class StoreInfo
	{
		internal static readonly Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();
		public static List<VirtualCurrencyPack> CurrencyPacks = new List<VirtualCurrencyPack>();
		internal static VirtualItem Item(string itemId) =>
			items.TryGetValue(itemId, out var item) ? item : throw new VirtualItemNotFoundException(itemId);
	}

	public static class StoreEvents
	{
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketRefund = delegate { };
		public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
		public static Action<EquippableVG> OnGoodEquipped = delegate { };
		public static Action<EquippableVG> OnGoodUnEquipped = delegate { };
		public static Action<VirtualGood, UpgradeVG> OnGoodUpgrade = delegate { };
		public static Action OnBillingSupported = delegate { };
		public static Action OnBillingNotSupported = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted = delegate { };
		public static Action<PurchasableVirtualItem> OnItemPurchaseStarted = delegate { };
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged = delegate { };
		public static Action<VirtualGood, int, int> OnGoodBalanceChanged = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled = delegate { };
		public static Action OnRestoreTransactionsStarted = delegate { };
		public static Action<bool> OnRestoreTransactionsFinished = delegate { };
		public static Action OnSoomlaStoreInitialized = delegate { };
		public static Action OnIabServiceStarted = delegate { };
		public static Action OnIabServiceStopped = delegate { };
	}

	/// <summary>The app store's billing stand-in: it answers unpaid unless a test's own call says paid.</summary>
	public static class AppStore
	{
		public static bool answerPaid;
	}

	public static class SoomlaStore
	{
		public static void Initialize(IStoreAssets assets)
		{
			StoreInfo.items.Clear();
			foreach (VirtualItem item in assets.GetCurrencies().Cast<VirtualItem>().Concat(assets.GetGoods()).Concat(assets.GetCurrencyPacks()))
				StoreInfo.items[item.ItemId] = item;
			StoreInfo.CurrencyPacks = assets.GetCurrencyPacks().ToList();
			StoreEvents.OnSoomlaStoreInitialized();
		}
		public static void StartIabServiceInBg() => StoreEvents.OnIabServiceStarted();
		public static void StopIabServiceInBg() => StoreEvents.OnIabServiceStopped();
	}

	public static class StoreInventory
	{
		static string Key(string itemId) => "soomla.balance." + StoreInfo.Item(itemId).ItemId;

		public static int GetItemBalance(string itemId) => PlayerPrefs.GetInt(Key(itemId));

		public static void GiveItem(string itemId, int amount) => Change(itemId, amount);
		public static void TakeItem(string itemId, int amount) => Change(itemId, -amount);

		static void Change(string itemId, int amount)
		{
			// A balance may go below zero here; Soomla's storage stops a removal at zero.
			int balance = GetItemBalance(itemId) + amount;
			PlayerPrefs.SetInt(Key(itemId), balance);
			PlayerPrefs.Save();
			var item = StoreInfo.Item(itemId);
			if (item is VirtualCurrency vc) StoreEvents.OnCurrencyBalanceChanged(vc, balance, amount);
			else if (item is VirtualGood vg) StoreEvents.OnGoodBalanceChanged(vg, balance, amount);
		}

		/// <summary>A market item is always affordable: the app store asks for the money.</summary>
		public static bool CanAfford(string itemId) => StoreInfo.Item(itemId) is PurchasableVirtualItem p && p.PurchaseType is PurchaseWithMarket;

		public static void BuyItem(string itemId) => BuyItem(itemId, "");
		public static void BuyItem(string itemId, string payload)
		{
			var item = StoreInfo.Item(itemId) as PurchasableVirtualItem;
			if (!(item?.PurchaseType is PurchaseWithMarket market)) throw new VirtualItemNotFoundException(itemId);
			StoreEvents.OnMarketPurchaseStarted(item);
			// The answer comes within this call, where Soomla's billing answers later, through
			// these events, once the app store replies.
			if (!AppStore.answerPaid)
			{
				Engine.Print("app store: purchase of " + market.MarketItem.ProductId + " cancelled, nothing paid");
				StoreEvents.OnMarketPurchaseCancelled(item);
				return;
			}
			Engine.Print("app store: " + market.MarketItem.ProductId + " paid");
			// Only the bought item's own balance rises, so a currency pack adds no currency,
			// unlike Soomla, which gives the pack's currency amount.
			GiveItem(itemId, 1);
			var extra = new Dictionary<string, string> { { "originalJson", "{\"productId\":\"" + market.MarketItem.ProductId + "\"}" }, { "signature", "test" } };
			StoreEvents.OnMarketPurchase(item, payload, extra);
			StoreEvents.OnItemPurchased(item, payload);
		}
	}
}
