/*
 * Sets up one shop character card from index meNum in the CharacterStockController, then rescales
 * its sprite every frame by the card's horizontal position.
 */
using UnityEngine;

public class GUIInShopCharSizeController : MonoBehaviour
{
	#region Temporary variables
	Transform me;
	tk2dSprite sprite;
	#endregion
	#region Options and parameters
	public float maxSpriteSize = 1.4f;
	public int meNum = 0;
	public float scaleFall = 0.1f;
	#endregion
	#region Scaling by position and card setup
	void Update ()
	{
		// Runs Initial lazily on the first frame if it was not already called by broadcast.
		if (me == null || sprite == null)
			Initial ();
		// Shrinks with distance from x = 0: with the defaults, x = 2 gives 1.4 - 0.2 = 1.2, and
		// the scale turns negative past |x| = 14.
		float newScale = maxSpriteSize - Mathf.Abs (me.position.x * scaleFall);
		sprite.scale = new Vector3 (newScale, newScale, 1f);
	}
	public void Initial ()
	{
        SoomlaHelper.UpdateMoney(0);

        sprite = GetComponent<tk2dSprite> ();
		CharacterStockController stock = FindObjectOfType<CharacterStockController> ();
		me = transform;
		sprite.SetSprite (stock.chars[meNum].spriteInCollection);
		sprite.scale =  new Vector3 (maxSpriteSize, maxSpriteSize,1f);
		tk2dTextMesh text = me.Find("PlayerCost/CostText").GetComponent<tk2dTextMesh>();
		text.text = "$0.99";
		// Renames the parent card after the character, for telling cards apart in the hierarchy.
		me.parent.name = "Character Card: " + stock.chars[meNum].name;
	}
	#endregion
}
