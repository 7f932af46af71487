/*
 * Copies the selected character's body, amperage, icon sprite, skeleton and symbol sprite onto the
 * PlayerController. The character is taken from the CharacterStockController entry whose index is
 * the store balance of "current_char_Id".
 */
using UnityEngine;

public class GAMEModelChoser : MonoBehaviour
{
	PlayerController plrControl;
	private CharacterStockController CSC;
	
	void Restart() {
		// The item balance is used directly as the index into CSC.chars.
		var choosedItem = Soomla.Store.StoreInventory.GetItemBalance("current_char_Id");
		CSC = FindObjectOfType<CharacterStockController>();
		plrControl = GetComponent<PlayerController>();
		plrControl.body = CSC.chars[choosedItem].body;
		plrControl.amperage = CSC.chars[choosedItem].amperage;
		plrControl.icon.GetComponent<tk2dSprite>().SetSprite(CSC.chars[choosedItem].spriteInCollection);
		plrControl.skeleton = CSC.chars[choosedItem].skeleton;
		plrControl.symbol.GetComponent<tk2dSprite>().SetSprite((int)CSC.chars[choosedItem].symbolType);
		plrControl.SetBody(CSC.chars[choosedItem].body, -1);
	}
}
