/*
 * Animates a slot-machine lever. Start builds a paused flow and an endless glow blink. The flow
 * moves this object down by the arm sprite's height and back while squashing the arm's y scale to
 * 0 and back. StartAnimation sends "PlaySFX", parks the blink at its start and replays the flow.
 * Each iteration end of the move tween calls StartSpin, which plays a looping clip and spins the
 * prize lines unless they are already spinning. EndAnimation restarts the blink.
 */
using UnityEngine;

public class MachineRedBallController : MonoBehaviour
{
    public PrizeController prizeController;
    public tk2dSprite arm;
    public tk2dSprite glow;

    private GoTweenFlow tweenArm;
    private AbstractGoTween tweenBlink;

    public AudioClip clip;
    private AudioSource sound;

    void Start ()
    {
        Transform _trans = GetComponent<Transform> ();
        if (tweenArm == null)
        {
            // Two ping-pong iterations of 0.5 s each go down and back up; StartSpin is hooked to
            // iteration end, and the isSpin check stops a repeated spin start.
            tweenArm = new GoTweenFlow ().insert (0, Go.to (_trans, 0.5f, new GoTweenConfig ().localPosition (new Vector3 (_trans.localPosition.x, _trans.localPosition.y - arm.CurrentSprite.GetBounds ().size.y, _trans.localPosition.z)).setIterations (2, GoLoopType.PingPong).setEaseType (GoEaseType.SineOut).onIterationEnd (new System.Action<AbstractGoTween> (StartSpin))))
            .insert (0, Go.to (arm, 0.5f, new GoTweenConfig ().vector3YProp ("scale", 0).setIterations (2, GoLoopType.PingPong).setEaseType (GoEaseType.SineOut)));
            tweenArm.pause ();
        }
        else
        {
            Debug.Log ("Already instanced: Tween Arm");
        }
        if (tweenBlink == null)
        {
            // Starts transparent, so the blink fades alpha from 0 to 1 and back every 0.75 s.
            glow.color = new Color (1, 1, 1, 0);
            tweenBlink = Go.to (glow, 0.75f, new GoTweenConfig ().colorProp ("color", new Color (1, 1, 1, 1)).setIterations (-1, GoLoopType.PingPong).setEaseType (GoEaseType.SineInOut));
			tweenBlink.play ();
        }
        else
        {
			Debug.Log ("Already instanced: Tween Blink");
        }
    }

    public void StartSpin (AbstractGoTween t)
    {
        InsertSound ();
        if (!prizeController.isSpin)
        {
            prizeController.SpinLines ();
        }
    }

    public void EndAnimation (AbstractGoTween t = null)
    {
        if (tweenBlink != null)
        {
            tweenBlink.restart (true);
        }
    }

    public void StartAnimation ()
    {
        SendMessage ("PlaySFX");
        // Moves the blink to time 0, leaving the glow transparent, before pausing it.
        tweenBlink.goTo (0, true);
        tweenBlink.pause ();
        tweenArm.restart (true);
    }

    void OnDestroy ()
    {
    }

    void InsertSound ()
    {
        // Reuses an existing AudioSource; StopSound destroys it, so the next call adds a fresh
        // one.
        if (GetComponent<AudioSource> () == null)
        {
            sound = gameObject.AddComponent<AudioSource> ();
        }
        else
        {
            sound = GetComponent<AudioSource> ();
        }
        sound.clip = clip;
        sound.loop = true;
        sound.Play ();
    }

    void StopSound ()
    {
        sound.Stop ();
        Destroy (sound);
    }
}
