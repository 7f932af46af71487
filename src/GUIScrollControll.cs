/*
 * Drives a snapping character carousel. SnapSet scrolls to the item whose index is the
 * "current_char_Id" balance and selects it; OnSnapUpdate selects whichever item is snapped.
 * Selecting passes the index to ShopController.UpdChar and blanks the cost label for owned
 * characters, showing "0.99USD" otherwise. Setting trySnap makes Update run SnapSet on the next
 * frame, and SnapSet then clears the flag.
 */
using UnityEngine;
using Soomla.Profile;
using Soomla.Store;

public class GUIScrollControll : MonoBehaviour
{
    tk2dUISnapScrollableArea ssa;
    Transform content;
    public float scrollValue;
    [Range(0,1)]public float forceAutoCenter = 0;
    public float step = 0;
    public bool isOnTouch, isAuto;
    private float currentChar;
    private float letfs;
	public bool trySnap;
    void Start ()
    {
        ssa = GetComponent<tk2dUISnapScrollableArea> ();
        if(ssa != null)
        {
            ssa.ContentLength = ssa.MeasureContentLength();
         }
    }
    public void SnapSet ()
    {
        // Lets SnapSet run before Start has cached the component, for example when called from
        // GUIShopContentGenerator.Start.
        if (ssa == null)
        {
            ssa = GetComponent<tk2dUISnapScrollableArea>();
        }
        ssa.GoToUILayoutItemIndex(StoreInventory.GetItemBalance("current_char_Id"));
		trySnap = false;
        TryToSelectChar (ssa.snappedUILayoutItemIndex);
    }
	void Update(){
		if(trySnap){
			SnapSet();
		}
	}
    void OnSnapUpdate ()
    {
        if (ssa != null)
        {
            TryToSelectChar (ssa.snappedUILayoutItemIndex);
        }
    }
    void TryToSelectChar (int charNum)
    {
		FindObjectOfType<ShopController>().UpdChar(charNum);   
        // Assumes the content children follow the chars order: child charNum, then its first
        // child, then "PlayerCost/CostText".
        tk2dTextMesh cost = transform.Find("Content").GetChild(charNum).GetChild(0).Find("PlayerCost/CostText").GetComponent<tk2dTextMesh>();
        if (StoreInventory.GetItemBalance(FindObjectOfType<CharacterStockController>().chars[charNum].id) > 0)
        {
            cost.text = string.Empty;
        }
        else
        {
            cost.text = "0.99USD";
        }
    }
}
