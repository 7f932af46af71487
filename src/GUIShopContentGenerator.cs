/*
 * Fills the shop from the first child card. It broadcasts Initial to the template, then clones the
 * template once for each remaining character. Each clone gets the next index and sits xShift
 * further right. The clones are registered with the layout sizer, and then the parent scroll is
 * snapped to the current character.
 */
using UnityEngine;

public class GUIShopContentGenerator : MonoBehaviour
{
	#region Examples and options
	GameObject example;
	public float xShift = 10f;
	#endregion
	#region temporary links
	CharacterStockController CSC;
	Transform me;
	#endregion
	#region Shop cards generation
	void Start () {
		CSC = FindObjectOfType<CharacterStockController>();
		me = transform;
		example = me.GetChild(0).gameObject;
		example.transform.GetChild(0).gameObject.BroadcastMessage("Initial");
		// Runs chars.Length - 1 times because the template already shows index 0; with 4
		// characters, the clones get indices 1 to 3 at x 10, 20 and 30.
		for(int child = 0; child < CSC.chars.Length-1; child++){
			Transform card = Instantiate(example).transform;
			card.SetParent (this.me);
			card.localPosition = new Vector3((this.me.childCount-1)*xShift,0,0);
			card.transform.GetChild(0).GetComponent<GUIInShopCharSizeController>().meNum = this.me.childCount-1;
			card.transform.GetChild(0).BroadcastMessage("Initial");
		}
		var sizer = GetComponent<tk2dUILayoutContainerSizer> ();
		// Starts at 1, so only the clones are added to the sizer.
		for(int child = 1;child<me.childCount;child++){
			sizer.AddLayout(me.GetChild(child).GetComponent<tk2dUILayout>(),tk2dUILayoutItem.FixedSizeLayoutItem());
		}
		transform.parent.GetComponent<GUIScrollControll>().SnapSet();
	}
	#endregion
}
