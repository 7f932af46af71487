/*
 * On each enable, loads the "Game" scene in the background and holds activation until progress
 * reaches 0.9, while widening the indicator from 128 toward 590.
 */
using UnityEngine;
using System;
using System.Collections;

public class LoadingController : MonoBehaviour
{
    public AsyncOperation async;
    public GameObject ready;
    public tk2dSlicedSprite indicator;

    public bool isReady;
    private float loading;

    void OnEnable ()
    {
        StartCoroutine (LoadCor (1));
    }

    IEnumerator LoadCor (int level)
    {
        loading = 0;
        Resources.UnloadUnusedAssets ();
        GC.Collect ();
        async = Application.LoadLevelAsync ("Game");
        async.allowSceneActivation = false;
        while (!isReady)
        {
            loading = Mathf.Max (async.progress, loading);
            // Lerp clamps t, so progress 0.5 gives 128 + 0.6 × 462 = 405.2; Max keeps the bar from
            // ever shrinking.
            indicator.dimensions = new Vector2 (Mathf.Max (Mathf.Lerp (128, 590.0f, loading + 0.1f), indicator.dimensions.x), indicator.dimensions.y);
            // Unity's async progress stops at 0.9 while allowSceneActivation is false, which ends
            // the loop.
            isReady = async.progress == 0.9f;
            yield return new WaitForEndOfFrame ();
        }
        async.allowSceneActivation = true;
    } 
}
