using Soomla.Store;

/// <summary>
/// Shell balance shortcuts over the store.
/// </summary>
public static class SoomlaHelper
{
	private const string MONEY = "currency_shell";

	/// <summary>
	/// Adds change shells (a negative change takes them) and returns the new balance. A gain made
	/// in the current catch also counts into GAMEMoneyController's catch.
	/// </summary>
	public static int UpdateMoney(int change, bool inCatch = true)
	{
		if (change > 0)
		{
			StoreInventory.GiveItem(MONEY, change);
			if (inCatch)
				GAMEMoneyController.AddCachedMoney(change);
		}
		if (change < 0)
		{
			StoreInventory.TakeItem(MONEY, -change);
		}
		GAMEMoneyController.UpdateMyMoney();
		return GetBalance(MONEY);
	}

	public static int GetBalance(string id)
	{
		return StoreInventory.GetItemBalance(id);
	}

	/// <summary>
	/// Makes the balance exactly value by giving or taking the difference.
	/// </summary>
	public static void SetBalance(int value, string id)
	{
		int balance = GetBalance(id);
		if (value > balance)
			StoreInventory.GiveItem(id, value - balance);
		if (value < balance)
			StoreInventory.TakeItem(id, balance - value);
	}
}
