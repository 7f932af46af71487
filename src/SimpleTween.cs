using UnityEngine;

public class SimpleTween : BaseDemoGUI
{
	public Transform cube;


	/// <summary>
	/// With -1 iterations and PingPong, the tween loops forever, going back and forth.
	/// </summary>
	void Start()
	{
		// Tween a position and a color at the same time
		_tween = Go.to( cube, 4, new GoTweenConfig()
			.position( new Vector3( 9, 4, 0 ) )
			.materialColor( Color.green ) // for this to work the material needs to have _Color in its shader
			.setIterations( -1, GoLoopType.PingPong ) );
	}
}
