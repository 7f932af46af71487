/*
 * Shows one window among the direct children of the object tagged "UICamera" and hides every other
 * child.
 */
using UnityEngine;
public class GUIButtonWindowSwitcher : MonoBehaviour {
	#region Current window prefab, that we activate/hiden
	public GameObject toActivate;
	#endregion
	#region Activate then switch between child windows
	public void WindowSwitch(){
		Transform parent =  GameObject.FindGameObjectWithTag("UICamera").transform;
		for(int child = 0;child<parent.childCount;child++){
			var window = parent.GetChild(child).gameObject;
			// Each child is shown only if it is toActivate, so a null toActivate hides them all.
			window.SetActive(window==toActivate);
		}
	}
	#endregion
	#region Overload: set window prefab to toActivate field, then do base work
	public void WindowSwitch(GameObject window){
		toActivate = window;
		WindowSwitch ();
	}
	#endregion
}
