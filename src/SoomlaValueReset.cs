/*
 * Inspector tool for viewing and zeroing stored values. Start calls SoomlaHelper.UpdateMoney with
 * 0 and false, reads the shell currency, daily and best-score balances into fields, and clears all
 * flags. Each frame, a set flag zeroes its item, then Start runs again to refresh the fields and
 * clear the flags. clearAll deletes every PlayerPrefs entry and shows a message.
 */
using UnityEngine;
using Soomla.Store;

public class SoomlaValueReset : MonoBehaviour
{
    public int money;
    public bool resetMoney;
    public int daily;
    public bool resetDaily;
    public int bestScore;
    public bool resetBestScore;
    public bool clearAll;

    void Start()
    {
        SoomlaHelper.UpdateMoney(0, false);
        money = StoreInventory.GetItemBalance("currency_shell");
        daily = StoreInventory.GetItemBalance("daily_Id");
        bestScore = StoreInventory.GetItemBalance("bestScore_Id");
        resetMoney = false;
        resetDaily = false;
        resetBestScore = false;
        clearAll = false;
        
    }
    void Update()
    {
        if (resetMoney)
        {
            // Giving the negative of the balance, e.g. -150 on a balance of 150, brings it to
            // zero.
            StoreInventory.GiveItem("currency_shell",
                -StoreInventory.GetItemBalance("currency_shell"));
            Start();
        }
        if (resetBestScore)
        {
            StoreInventory.GiveItem("bestScore_Id",
                -StoreInventory.GetItemBalance("bestScore_Id"));
            Start();
        }
        if (resetDaily)
        {
            StoreInventory.GiveItem("daily_Id",
                -StoreInventory.GetItemBalance("daily_Id"));
            Start();
        }
        if(clearAll)
        {
            PlayerPrefs.DeleteAll();
            GUIErrorMessage.ShowMessage("All data cleared", string.Empty, string.Empty);
			Start ();
        }
    }
}
