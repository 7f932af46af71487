/*
 * Restarts the game by sending "Restart" to every GameObject that carries a Restartable, so each
 * of their components with that method runs. The restart waits for at least one frame end, and
 * keeps waiting while Block is in effect. The "Soomla:GoodEquipped" message clears the block, and
 * Invoke needs a Restartable in the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Restartable : MonoBehaviour
{
    private const string METHOD = "Restart";

    public void Start()
    {
        Messenger.AddListener("Soomla:GoodEquipped", Unblock);
    }

    private static bool block = false;

    public static void Invoke()
    {
        FindObjectOfType<Restartable>().TryToRestart();
    }

    public void TryToRestart()
    {
        StartCoroutine(DelayRestart());
    }

    public IEnumerator DelayRestart()
    {
        yield return new WaitForEndOfFrame();
        while (block)
            yield return new WaitForEndOfFrame();
        var restartable = (Restartable[])FindObjectsOfType(typeof(Restartable));
		foreach (var r in restartable)
			r.SendMessage(METHOD);
    }

    public static void Block()
    {
        block = true;
    }
    
    public static void Unblock()
    {
        block = false;
    }
}
