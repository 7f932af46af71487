using UnityEngine;
using System.Collections.Generic;

using Soomla;
using Soomla.Store;
using Soomla.Profile;

public class GUISoomlaInitializator : MonoBehaviour
{
    public GUISoomlaInitializator ()
    {
    }

    /// <summary>
    /// Static, so the profile and the store are set up once per run even when this component appears
    /// again. The invite handler is added on every Start and removed when this component goes.
    /// </summary>
    public static bool init = false;

    void Start ()
    {
        ProfileEvents.OnInviteFinished += onInviteFinished;
        if (!init)
        {
            SoomlaProfile.Initialize ();
            SoomlaStore.Initialize (new WaterfallAssets ());
            new SoomlaStoreHandler ();
            init = true;
        }
    }

    void OnDestroy ()
    {
        ProfileEvents.OnInviteFinished -= onInviteFinished;
    }

    public void onInviteFinished (Provider provider, string requestId, List<string> invitedIds, string userPayload)
    {
        Debug.LogError ("Soomla SocialActionComplete");
        // Rewards only when more than 4 friends were invited. The "user_has_invited" flag
        // makes the 100-coin reward one-time.
        if (invitedIds.Count > 4)
        {
            if (StoreInventory.GetItemBalance ("user_has_invited") == 0)
            {
                AnalyticsManager.InviteFriend (provider.ToString ());
                AddMoney (100);
                StoreInventory.GiveItem ("user_has_invited", 1);
            }
        }
    }

    public void AddMoney (int count)
    {
        StoreInventory.GiveItem ("currency_shell", count);
        // Tells components on this object to refresh the money shown.
        SendMessage ("UpdateMoney");
    }

    public void SubMoney (int count)
    {
        StoreInventory.TakeItem ("currency_shell", count);
        SendMessage ("UpdateMoney");
    }

    /// <summary>
    /// Only reads the balance; it changes nothing.
    /// </summary>
    public int UpdateMoney ()
    {
        return StoreInventory.GetItemBalance ("currency_shell");
    }

    void SubMoreMoney ()
    {
        SubMoney (100);
    }

    void SoomlaAdd100Money ()
    {
        AddMoney (100);
    }

    void SoomlaAdd20Money ()
    {
        AddMoney (20);
    }
}
