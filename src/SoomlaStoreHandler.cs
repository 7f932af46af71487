/*
 * Subscribes handlers to the Soomla store events when constructed, and turns a few of them into
 * Messenger broadcasts. A market purchase carrying receipt data logs a BuyCharacter event and
 * broadcasts "purchase". Equipping a good broadcasts GOOD_EQUIPPED, and any currency balance
 * change broadcasts UPDATE_MONEY. The other subscribed handlers are empty.
 * OnMarketItemsRefreshFinished and onUnexpectedErrorInStore are not among the constructor's
 * subscriptions. Each new instance adds another full set of subscriptions.
 */
using System;

public class SoomlaStoreHandler
{
	/// <summary>
	/// Message names sent through Messenger; listeners must register with these exact strings.
	/// </summary>
	public const String UPDATE_MONEY = "Soomla:UpdateMoney";
	public const String GOOD_EQUIPPED = "Soomla:GoodEquipped";

	public SoomlaStoreHandler ()
	{
		Soomla.Store.StoreEvents.OnMarketPurchase            += onMarketPurchase;
		Soomla.Store.StoreEvents.OnMarketRefund              += onMarketRefund;
		Soomla.Store.StoreEvents.OnItemPurchased             += onItemPurchased;
		Soomla.Store.StoreEvents.OnGoodEquipped              += onGoodEquipped;
		Soomla.Store.StoreEvents.OnGoodUnEquipped            += onGoodUnequipped;
		Soomla.Store.StoreEvents.OnGoodUpgrade               += onGoodUpgrade;
		Soomla.Store.StoreEvents.OnBillingSupported          += onBillingSupported;
		Soomla.Store.StoreEvents.OnBillingNotSupported       += this.onBillingNotSupported;
		Soomla.Store.StoreEvents.OnMarketPurchaseStarted     += this.onMarketPurchaseStarted;
		Soomla.Store.StoreEvents.OnItemPurchaseStarted       += this.onItemPurchaseStarted;
		Soomla.Store.StoreEvents.OnCurrencyBalanceChanged    += this.onCurrencyBalanceChanged;
		Soomla.Store.StoreEvents.OnGoodBalanceChanged        += this.onGoodBalanceChanged;
		Soomla.Store.StoreEvents.OnMarketPurchaseCancelled   += this.onMarketPurchaseCancelled;
		Soomla.Store.StoreEvents.OnRestoreTransactionsStarted+= this.onRestoreTransactionsStarted;
		Soomla.Store.StoreEvents.OnRestoreTransactionsFinished+= this.onRestoreTransactionsFinished;
		Soomla.Store.StoreEvents.OnSoomlaStoreInitialized    += this.onSoomlaStoreInitialized;
		Soomla.Store.StoreEvents.OnIabServiceStarted         += this.onIabServiceStarted;
		Soomla.Store.StoreEvents.OnIabServiceStopped         += this.onIabServiceStopped;
	}

	#region Soomla store events
	public void onMarketPurchase(Soomla.Store.PurchasableVirtualItem pvi, String payload, System.Collections.Generic.Dictionary<String, String> extra)
	{
		// Only purchases whose extra data holds both "originalJson" and "signature" are reported.
		// Without either key, nothing is logged or broadcast.
		if (extra.ContainsKey("originalJson") && extra.ContainsKey("signature"))
		{			
			// The cast requires the item to be bought with market money. Its market title becomes
			// the analytics identifier.
			Soomla.Store.PurchaseWithMarket pm = (Soomla.Store.PurchaseWithMarket)pvi.PurchaseType;					
			AnalyticsManager.BuyCharacter(pm.MarketItem.MarketTitle);
			// Uses the literal name "purchase" rather than a constant, with true as the argument.
			Messenger.Broadcast("purchase", true);
			
		} 
	}
	
	/// <summary>
	/// For every refreshed market item, copies its price onto each currency pack whose market
	/// product id matches. Virtual goods are not touched. Every pack's purchase type is cast to
	/// PurchaseWithMarket.
	/// </summary>
	public void OnMarketItemsRefreshFinished (System.Collections.Generic.List<Soomla.Store.MarketItem> marketItems)
	{
		foreach(Soomla.Store.MarketItem m in marketItems)
		{			
			String productId = m.ProductId;
			foreach(Soomla.Store.VirtualCurrencyPack p in Soomla.Store.StoreInfo.CurrencyPacks)
			{
				Soomla.Store.PurchaseWithMarket pm = (Soomla.Store.PurchaseWithMarket)p.PurchaseType;
				if(pm.MarketItem.ProductId == productId)
				{
					pm.MarketItem.Price = m.Price;
				}
			}
		}
	}
	
	public void onMarketRefund (Soomla.Store.PurchasableVirtualItem pvi)
	{
		
	}
	
	public void onItemPurchased (Soomla.Store.PurchasableVirtualItem pvi, String payload)
	{
		
	}
	
	public void onGoodEquipped (Soomla.Store.EquippableVG good)
	{
		// Sends false as the argument. The equipped good itself is not passed on, so listeners
		// must look up the current state themselves.
		Messenger.Broadcast(GOOD_EQUIPPED, false);
	}
	
	public void onGoodUnequipped (Soomla.Store.EquippableVG good)
	{
		
	}
		
	public void onGoodUpgrade (Soomla.Store.VirtualGood good, Soomla.Store.UpgradeVG currentUpgrade)
	{
		
	}
		
	public void onBillingSupported ()
	{
		
	}

	public void onBillingNotSupported ()
	{
		
	}

	public void onMarketPurchaseStarted (Soomla.Store.PurchasableVirtualItem pvi)
	{
		
	}

	public void onItemPurchaseStarted (Soomla.Store.PurchasableVirtualItem pvi)
	{
		
	}

	public void onMarketPurchaseCancelled (Soomla.Store.PurchasableVirtualItem pvi)
	{
		
	}

	public void onUnexpectedErrorInStore (String message)
	{
		// Only writes the message to the Unity log.
		UnityEngine.Debug.Log (message);
	}
	
	public void onCurrencyBalanceChanged (Soomla.Store.VirtualCurrency virtualCurrency, int balance, int amountAdded)
	{
		// Fires for every currency, whichever one changed. The balance and amount are not passed
		// on, so listeners must read them again.
		Messenger.Broadcast(UPDATE_MONEY, false);
	}
	
	public void onGoodBalanceChanged (Soomla.Store.VirtualGood good, int balance, int amountAdded)
	{
		
	}

	public void onRestoreTransactionsStarted()
	{
		
	}

	public void onRestoreTransactionsFinished(bool success)
	{
		
	}

	public void onSoomlaStoreInitialized()
	{
		
	}

	public void onIabServiceStarted()
	{
		
	}

	public void onIabServiceStopped()
	{
		
	}
	#endregion Soomla store events
}
