using UnityEngine;

public class GUIShopCharAutoNamer : MonoBehaviour
{
	#region Name from character stock
	/// <summary>
	/// Called by BroadcastMessage("Initial") from the shop generator. The parent's meNum must
	/// already be set.
	/// </summary>
	void Initial ()
	{
		CharacterStockController player = FindObjectOfType<CharacterStockController> ();
		GetComponent<tk2dTextMesh>().text = player.chars [transform.parent.GetComponent<GUIInShopCharSizeController> ().meNum].name;
	}
	#endregion
}
