/*
 * Sets a text mesh to the name of the character whose index is meNum on the parent's
 * GUIInShopCharSizeController; Initial is reached by a broadcast message.
 */
using UnityEngine;

public class GUIShopCharAutoNamer : MonoBehaviour
{
	#region Name from character stock
	void Initial ()
	{
		CharacterStockController stock = FindObjectOfType<CharacterStockController> ();
		GetComponent<tk2dTextMesh>().text = stock.chars [transform.parent.GetComponent<GUIInShopCharSizeController> ().meNum].name;
	}
	#endregion
}
