/*
 * Whenever the tk2d animator is not playing, a coroutine picks a random clip from its library,
 * starts it paused and resumes it after three seconds. isAnimation mirrors the animator's playing
 * state every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharAnimationController : MonoBehaviour
{
    public bool isAnimation;
    public int currentAnimation;
	public tk2dSpriteAnimator anim;
    void Start()
    {
        anim = GetComponent<tk2dSpriteAnimator>();
    }

    void Update()
    {
        if(!anim.Playing)
        {
            StartCoroutine(WaitToAnim());
        }
        isAnimation = anim.Playing;
    }
    IEnumerator WaitToAnim()
    {
        currentAnimation = Random.Range(0, anim.Library.clips.Length);
        anim.Play(anim.Library.clips[currentAnimation]);
        anim.Pause();
        yield return new WaitForSeconds(3f);
        anim.Resume();
    }
}
