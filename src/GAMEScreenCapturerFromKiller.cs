/*
 * When it gets a DeadSeq message, takes a screenshot at the end of that frame at the position this
 * object had when the message came in.
 */
using System;
using System.Collections;
using UnityEngine;

public class GAMEScreenCapturerFromKiller : MonoBehaviour
{
	private void DeadSeq()
	{
		// SendMessage also reaches disabled components, so this check is what turns capturing off.
		if (!base.enabled)
		{
			return;
		}
		base.StartCoroutine(this.CaptureAtEndOfFrame(base.transform.position));
	}

	private void Start()
	{
	}

	private IEnumerator CaptureAtEndOfFrame(Vector3 poz)
	{
		yield return new WaitForEndOfFrame();
		UnityEngine.Object.FindObjectOfType<GAMEScreenshotCamera>().TakeScreenshot(poz);
	}
}
