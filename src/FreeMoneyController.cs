/*
 * Builds and runs the free-money menu. Each enable subscribes to the "Soomla:UpdateMoney" message,
 * creates the buttons from a prefab if there are none yet, and then refreshes the shown balance.
 * There is always an ads button. An invite button is added only while the "user_has_invited"
 * balance is zero, and it is hidden on later enables once that balance is positive. Clicks go to
 * ShowAds or InviteFriend. Start starts the IAB service in the background and Quit stops it.
 */
using UnityEngine;
using Soomla;
using Soomla.Store;
using Soomla.Profile;


public class FreeMoneyController : MonoBehaviour
{
    [SerializeField]
    private tk2dTextMesh moneyText;
    [SerializeField]
    private GameObject prefabButton;

    /// <summary>
    /// Clones the prefab and names it after the localization key, so a later enable can find the
    /// invite button as "InviteFriend". It then fills the "Icon", "Description" and "MoneyIcon"
    /// children and wires the click callback.
    /// </summary>
    private GameObject AddButton(Transform parent, string icon, string descriptionLocalizationKey, System.Action callback, int reward)
    {
        GameObject btn = GameObject.Instantiate(this.prefabButton);
        btn.name = descriptionLocalizationKey;
        btn.transform.Find("Icon").GetComponent<tk2dSprite>().SetSprite(icon);
        btn.transform.Find("Description").GetComponent<tk2dTextMesh>().text = I2.Loc.ScriptLocalization.Get(descriptionLocalizationKey).ToUpper();
        btn.transform.Find("MoneyIcon").GetComponentInChildren<tk2dTextMesh>().text = "+" + reward;

        btn.GetComponent<tk2dUIItem>().OnClick += callback;

        btn.transform.parent = parent;
        // Runs after reparenting, so childCount includes this button: the first sits at y 1.25 and
        // the second at -1.25.
        btn.transform.position = new Vector3(0f, 3.75f - parent.childCount * 2.5f, 0f);
        return btn;
    }

    void Start()
    {
        SoomlaStore.StartIabServiceInBg();
        SoomlaHelper.UpdateMoney(0);
    }

    public void Quit()
    {
        SoomlaStore.StopIabServiceInBg();
    }

    public void OnEnable()
    {
        Messenger.AddListener("Soomla:UpdateMoney", CurrencyBalanceChange);

        Transform buttons = transform.Find("Buttons");
        if (buttons.childCount == 0)
        {
            this.AddButton(buttons, "free_coins_button_ads", "ViewAds", this.ShowAds, 20);
            if (StoreInventory.GetItemBalance("user_has_invited") == 0)
            {
                this.AddButton(buttons, "free_coins_button_facebook", "InviteFriend", this.InviteFriend, 100);
            }
        }
        else
        {
            // Buttons persist across enables; once the invite item is owned, the existing invite
            // button is only deactivated.
            if (StoreInventory.GetItemBalance("user_has_invited") > 0)
            {
                Transform facebookButton = buttons.Find("InviteFriend");
                if (facebookButton != null)
                {
                    facebookButton.gameObject.SetActive(false);
                }
            }
        }

        UpdateMoney();
    }

    public void Add100Money()
    {
         moneyText.text = SoomlaHelper.UpdateMoney(100).ToString();
    }

    public void UpdateMoney()
    {
        Debug.Log("money updated");
        moneyText.text = SoomlaHelper.UpdateMoney(0).ToString();
        moneyText.Commit();
    }

    void OnDisable()
    {
        Messenger.RemoveListener("Soomla:UpdateMoney", CurrencyBalanceChange);
    }

    void CurrencyBalanceChange()
    {
        // Reads the "currency_shell" balance directly when the message arrives.
        moneyText.text = SoomlaHelper.GetBalance("currency_shell").ToString();
    }

    public void ShowAds()
    {
        AnalyticsManager.ViewAd("ADS");
        AdManager.ShowRewardedVideo();

        UpdateMoney();
    }

    public void InviteFriend()
    {
        // When not logged in, this only starts the Facebook login, so the player must tap again to
        // send the invite.
        if (SoomlaProfile.IsLoggedIn(Provider.FACEBOOK))
        {
            if (StoreInventory.GetItemBalance("user_has_invited") == 0)
            {
                SoomlaProfile.Invite(Provider.FACEBOOK, I2.Loc.ScriptLocalization.Get("InviteMessage"), I2.Loc.ScriptLocalization.Get("InviteTitle"));
            }
        }
        else
        {
            SoomlaProfile.Login(Provider.FACEBOOK);
        }
    }
}
