/*
 * On each enable, sets the daily button from DailyRewardController's timeToBonus; ToDaily hides
 * this object and calls TimeToBonus.
 */
using UnityEngine;

public class GUIGameOverDailyButton : MonoBehaviour
{
    public ButtonColorControler buttonDaily;

    void OnEnable ()
    {
        buttonDaily.SetMe (FindObjectOfType<DailyRewardController> ().timeToBonus);
    }

    public void ToDaily ()
    {
		gameObject.SetActive(false);
        FindObjectOfType<DailyRewardController> ().TimeToBonus ();
    }
}
