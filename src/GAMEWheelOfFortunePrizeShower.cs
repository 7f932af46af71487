/*
 * Plays a prize reveal in which the shell grows from zero to full scale over several frames. The
 * win is applied only after the growth, and then GUIWheelOfFortune.isUsed is set. A money prize
 * counts the shown amount up with the scale and adds it through SoomlaHelper at the end. A
 * character prize draws a random Open character, shows its animated prefab under the shell and
 * grants it with WinChar. OnEnable hides the shell and destroys any earlier character instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GAMEWheelOfFortunePrizeShower : MonoBehaviour
{
    public float speed;
    public CharacterStockController CSC;
    public Transform shell;
    public tk2dTextMesh text;

    [SerializeField]
    private GameObject instance;

    void OnEnable()
    {
        shell.gameObject.SetActive(false);
		// Turns back on the shell renderer that ShowChar switches off, so a later money prize
		// shows the shell again.
		shell.GetComponent<Renderer>().enabled = true;
		if (instance != null)
		{
			Destroy(instance);
		}
    }
    public void ShowPrizeMoney(int count)
    {
        StartCoroutine(ShowShell(count));
    }

    IEnumerator ShowShell(int count)
    {
        shell.localScale = Vector3.zero;
        shell.gameObject.SetActive(true);
        // Scale grows by speed per second, so with speed 2 the reveal takes about half a second.
        while (shell.localScale.x < 1)
        {
            shell.localScale += Vector3.one * Time.deltaTime * speed;
            // The shown amount follows the scale, so count 50 at scale 0.5 shows +25. Min caps it
            // because the last step can push the scale past 1.
            text.text = "+" + Mathf.FloorToInt(Mathf.Min(count*shell.localScale.x, count));
            yield return new WaitForEndOfFrame();
        }
        // The money is added only once the grow-in loop has finished.
        SoomlaHelper.UpdateMoney(count, false);
        GUIWheelOfFortune.isUsed = true;
    }

    public void ShowPrizeChar()
    {
        StartCoroutine(ShowChar());
    }

    IEnumerator ShowChar()
    {
        bool isOk = false;
        int id = 0;
        // Keeps drawing until it lands on an Open character; with none Open, nothing is won.
        while (!isOk && System.Array.Exists(CSC.chars, c => c.lockType == Character.LockType.Open))
        {
            id = Random.Range(0, CSC.chars.Length);
            isOk = CSC.chars[id].lockType == Character.LockType.Open;
        }
        if (!isOk)
        {
            GUIWheelOfFortune.isUsed = true;
            yield break;
        }
        shell.localScale = Vector3.zero;
        shell.gameObject.SetActive(true);
		// Hides the shell's own sprite so that only the character shows.
		shell.GetComponent<Renderer>().enabled = false;
		instance = Instantiate(CSC.chars[id].animatedPrefub);
		instance.transform.SetParent(shell);
		instance.transform.localScale = Vector3.one;
		instance.transform.localPosition = Vector3.up;
		instance.layer = 5;
		// Layer 5 is set on the instance and its direct children only; deeper children keep their
		// layers.
		CorrectLayers(instance);
        text.text = CSC.chars[id].name;
        while (shell.localScale.x < 1)
        {
            shell.localScale += Vector3.one * Time.deltaTime * speed;
            yield return new WaitForEndOfFrame();
        }
        // The character is granted only after the grow-in.
        CSC.WinChar(id);

        AnalyticsManager.WheelOfFortunePrize("Character" + CSC.chars[id].name);
        GUIWheelOfFortune.isUsed = true;
    }

    void CorrectLayers(GameObject who)
    {
        for (int i = 0; i < who.transform.childCount; i++)
        {
            who.transform.GetChild(i).gameObject.layer = 5;
        }
    }

}
