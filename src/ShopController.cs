/*
 * Browses characters by an index into CharacterStockController.chars, kept within range. It shows
 * Play when the store balance for the character's id is nonzero and Buy when it is zero. Start
 * begins the store billing service in the background, and Quit stops it. The "purchase" message
 * refreshes the buttons, but only while this is enabled. Selecting a character passes it to CSC
 * and replaces this window with the loading window.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class ShopController : MonoBehaviour
{
	private const string canUse = "PLAY";
	private const string cantUse = "BUY";
	public int currentChar = 0;
	public ObscuredInt playerCount = 0;
	private CharacterStockController CSC;
	public ButtonColorControler buttonBuy;
	public ButtonColorControler buttonPlay;
	public GameObject loadingWindow;
	public void Start()
	{
		Soomla.Store.SoomlaStore.StartIabServiceInBg();
		CSC = FindObjectOfType<CharacterStockController>();
		SoomlaHelper.UpdateMoney(0, false);
		// Clamps a preset index into range; with 5 characters, 7 becomes 4.
		currentChar = Mathf.Clamp(currentChar, 0, CSC.chars.Length - 1);
		playerCount = Soomla.Store.StoreInventory.GetItemBalance(CSC.chars[currentChar].id);
		buttonPlay.SetMe(playerCount != 0);
		buttonBuy.SetMe(playerCount == 0);
	}

	public void Quit()
	{
		Soomla.Store.SoomlaStore.StopIabServiceInBg();
	}

	private void OnEnable()
	{
		Messenger.AddListener("purchase", InternUpdChar);
	}
	private void OnDisable()
	{
		Messenger.RemoveListener("purchase", InternUpdChar);
	}
	// Update is called once per frame
	void Update()
	{
	}

	public void BuyChar()
	{
		// A locked character shows an error and never reaches the store.
		if (CSC.chars[currentChar].lockType == Character.LockType.Locked)
		{
			GUIErrorMessage.ShowMessage("Character " + CSC.chars[currentChar].name + " locked!", "", "");
			return;
		}
		// When the item can't be afforded, nothing happens.
		if (Soomla.Store.StoreInventory.CanAfford(CSC.chars[currentChar].id))
		{
			Soomla.Store.StoreInventory.BuyItem(CSC.chars[currentChar].id);
			// Re-reads the balance right away so the Play and Buy buttons switch.
			InternUpdChar(currentChar);
		}
	}

	public void SelectChar()
	{
		CSC.SelectChar(currentChar, false);
		AnalyticsManager.SelectCharacter(CSC.chars[currentChar].name);
		loadingWindow.SetActive(true);
		gameObject.SetActive(false);
	}

	public void NextChar()
	{
		UpdChar(true);
	}

	public void PrevChar()
	{
		UpdChar(false);
	}

	public void UpdChar(bool next)
	{
		// Steps one character forward or back, staying within chars.
		currentChar = Mathf.Clamp(currentChar + (next ? 1 : -1), 0, CSC.chars.Length - 1);
		playerCount = Soomla.Store.StoreInventory.GetItemBalance(CSC.chars[currentChar].id);
		InternUpdChar(currentChar);
	}

	public void UpdChar(int theChar)
	{
		InternUpdChar(theChar);
	}

	private void InternUpdChar(int newChar)
	{
		// The message can arrive before Start has found CSC, so it is looked up here.
		if (CSC == null)
		{
			CSC = FindObjectOfType<CharacterStockController>();
		}
		currentChar = Mathf.Clamp(newChar, 0, CSC.chars.Length - 1);
		playerCount = Soomla.Store.StoreInventory.GetItemBalance(CSC.chars[currentChar].id);
		buttonPlay.SetMe(playerCount != 0);
		buttonBuy.SetMe(playerCount == 0);
	}

	private void InternUpdChar()
	{
		currentChar = Mathf.Clamp(currentChar, 0, CSC.chars.Length - 1);
		playerCount = Soomla.Store.StoreInventory.GetItemBalance(CSC.chars[currentChar].id);

		buttonPlay.SetMe(playerCount != 0);
		buttonBuy.SetMe(playerCount == 0);
	}

	public void DeleteChar()
	{
		// Takes the whole balance, dropping ownership to zero; the buttons are not refreshed here.
		Soomla.Store.StoreInventory.TakeItem(CSC.chars[currentChar].id, Soomla.Store.StoreInventory.GetItemBalance(CSC.chars[currentChar].id));
		playerCount = Soomla.Store.StoreInventory.GetItemBalance(CSC.chars[currentChar].id);
	}
}
