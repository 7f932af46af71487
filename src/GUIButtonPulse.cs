/*
 * Makes a sprite pulse endlessly: its scale is set to 1.8 and then ping-pongs to 2.1 every 0.5 s
 * with a sine ease-out.
 */
using UnityEngine;

public class GUIButtonPulse : MonoBehaviour {

	#region Private fields
	AbstractGoTween tween;
	#endregion
	#region Unity lyfecycle
	void Start () {
		GetComponent<tk2dSprite>().scale = new Vector3(1.8f,1.8f,1.8f);
		// The null check keeps a repeated Start from stacking a second tween.
		if(tween==null){
		tween = Go.to( GetComponent<tk2dSprite>(),0.5f,new GoTweenConfig().vector3Prop("scale",new Vector3(2.1f,2.1f,2.1f),false).setIterations(-1,GoLoopType.PingPong).setEaseType(GoEaseType.SineOut));
		}
	}
	#endregion
}
