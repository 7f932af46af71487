/*
 * Keeps two static counters. One holds money gathered in the current catch; Awake zeroes it, and a
 * read can also clear it. The other holds a stored balance that UpdateMyMoney reloads from the
 * store item "currency_shell".
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class GAMEMoneyController : MonoBehaviour
{
	//Money in current catch
	private static ObscuredInt cachedMoney;
	//Money from save
	private static ObscuredInt storedMoney;

	public string moneyOnCatch;

	void Awake()
	{
		cachedMoney = 0;
	}

	public static void AddCachedMoney(ObscuredInt count)
	{
		cachedMoney += count;
	}

	/// <summary>
	/// By default the read also clears, so a second call in a row returns zero.
	/// </summary>
	public static ObscuredInt GetCachedMoney(bool clear = true)
	{
		ObscuredInt t = cachedMoney;
		if (clear)
		{
			cachedMoney = 0;
		}
		return t;
	}

	public static ObscuredInt GetMyMoney()
	{
		return storedMoney;
	}

	public static void UpdateMyMoney()
	{
		storedMoney = Soomla.Store.StoreInventory.GetItemBalance("currency_shell");
	}

	// Update is called once per frame
	void Update()
	{
		// Mirrors both counters into a string each frame so they can be seen on the component.
		moneyOnCatch = string.Format("Stored: {0}, in catch: {1}", storedMoney, cachedMoney);
	}
}
