/*
 * Activates target, sends it the named message, then hides the deactivate object when one is set.
 */
using UnityEngine;

public class BUTTONActivateAndExecute : MonoBehaviour {
	
	public GameObject target;
	public string message;
	public GameObject deactivate;

	
	void ActivateAndExecute(){
		
		target.SetActive(true);
		target.SendMessage(message);
		
		if(deactivate != null)
		{	
			deactivate.SetActive(false);
		}
	}
}
