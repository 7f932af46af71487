using UnityEngine;
using Soomla.Store;

/// <summary>
/// The roster of characters, set in the scene in the order of the store's goods.
/// </summary>
public class CharacterStockController : MonoBehaviour
{
	public Character[] chars;

	/// <summary>
	/// Stores the index as the current character, which GAMEModelChoser reads on restart.
	/// </summary>
	public void SelectChar(int index, bool restart)
	{
		SoomlaHelper.SetBalance(index, "current_char_Id");
		if (restart)
		{
			Restartable.Invoke();
		}
	}

	/// <summary>
	/// Gives the character's good, selects it and counts it into numberOfChars.
	/// </summary>
	public void WinChar(int index)
	{
		StoreInventory.GiveItem(chars[index].id, 1);
		SelectChar(index, false);
		PlayerPrefs.SetInt("numberOfChars", PlayerPrefs.GetInt("numberOfChars") + 1);
		PlayerPrefs.Save();
	}
}
