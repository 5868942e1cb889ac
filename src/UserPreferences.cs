/*
 * Picks one of three named profiles at load and copies that profile's ad identifiers, store links
 * and ad links into public static strings. Other scripts can read those statics without a
 * reference to this component. Awake writes the profile name to PlayerPrefs under UserPref, reads
 * it back, and passes it to three setters. Each setter switches on the same three names. The same
 * UserPref key also selects the camera position in TaxiSelection. A name that matches no case
 * leaves every static unchanged.
 */
using UnityEngine;

public class UserPreferences : MonoBehaviour
{
    //User Ids
    public static string unityGameId = string.Empty;
    /// <summary>
    /// Static, so the value survives scene loads. It is overwritten only by SetAdIds, and reads
    /// made before this Awake runs see the initial value.
    /// </summary>
    public static string admobBannerId = string.Empty;
    public static string admobInterstitialId = string.Empty;
    public static string adcolonyAppId = string.Empty;
    public static string adcolonyZoneId = string.Empty;

    //Store Links
    public static string moreAppsLink = string.Empty;
    /// <summary>
    /// Set together with moreAppsLink by SetStoreLinks, so both come from the same profile.
    /// </summary>
    public static string rateUsLink = string.Empty;

    //Ad Links
    public static string ad1Link = string.Empty;
    /// <summary>
    /// SetAdLinks assigns all four ad link statics in one case, so after a recognised name they all
    /// come from one profile.
    /// </summary>
    public static string ad2Link = string.Empty;
    public static string ad3Link = string.Empty;
    public static string ad4Link = string.Empty;

    //Privelin
    string unityGameId_Android_Privelin = "YOUR_UNITY_GAME_ID", admobBannerId_Android_Privelin = "YOUR_ADMOB_BANNER_ID", admobInterstitialId_Android_Privelin = "YOUR_ADMOB_INTERSTITIAL_ID", adcolonyAppId_Android_Privelin = "YOUR_ADCOLONY_APP_ID", adColonyZoneId_Android_Privelin = "YOUR_ADCOLONY_ZONE_ID";
    /// <summary>
    /// The setters below copy from the Android fields of whichever profile UserPref names. Field
    /// names spell adColonyZoneId with a capital C, unlike the static adcolonyZoneId.
    /// </summary>
    string unityGameId_iOS_Privelin = string.Empty, admobBannerId_iOS_Privelin = string.Empty, admobInterstitialId_iOS_Privelin = string.Empty, adcolonyAppId_iOS_Privelin = string.Empty, adColonyZoneId_iOS_Privelin = string.Empty;
    string moreAppsLink_Android_Privelin = "https://play.google.com/store/apps/developer?id=Example+Studio", rateUsLink_Android_Privelin = "https://play.google.com/store/apps/details?id=com.example.taxi.driver";
    string moreAppsLink_iOS_Privelin = string.Empty, rateUsLink_iOS_Privelin = string.Empty;
    string ad1Link_Android_Privelin = "https://play.google.com/store/apps/details?id=com.example.game1", ad2Link_Android_Privelin = "https://play.google.com/store/apps/details?id=com.example.game2", ad3Link_Android_Privelin = "https://play.google.com/store/apps/details?id=com.example.game3", ad4Link_Android_Privelin = "https://play.google.com/store/apps/details?id=com.example.game4";
    string ad1Link_iOS_Privelin = string.Empty, ad2Link_iOS_Privelin = string.Empty, ad3Link_iOS_Privelin = string.Empty, ad4Link_iOS_Privelin = string.Empty;

    //Galvodex
    string unityGameId_Android_Galvodex = string.Empty, admobBannerId_Android_Galvodex = string.Empty, admobInterstitialId_Android_Galvodex = string.Empty, adcolonyAppId_Android_Galvodex = string.Empty, adColonyZoneId_Android_Galvodex = string.Empty;
    /// <summary>
    /// Galvodex source values, grouped the same way as the Privelin block. The setters copy from
    /// these when UserPref is Galvodex.
    /// </summary>
    string unityGameId_iOS_Galvodex = string.Empty, admobBannerId_iOS_Galvodex = string.Empty, admobInterstitialId_iOS_Galvodex = string.Empty, adcolonyAppId_iOS_Galvodex = string.Empty, adColonyZoneId_iOS_Galvodex = string.Empty;
    string moreAppsLink_Android_Galvodex = string.Empty, rateUsLink_Android_Galvodex = string.Empty;
    string moreAppsLink_iOS_Galvodex = string.Empty, rateUsLink_iOS_Galvodex = string.Empty;
    string ad1Link_Android_Galvodex = string.Empty, ad2Link_Android_Galvodex = string.Empty, ad3Link_Android_Galvodex = string.Empty, ad4Link_Android_Galvodex = string.Empty;
    string ad1Link_iOS_Galvodex = string.Empty, ad2Link_iOS_Galvodex = string.Empty, ad3Link_iOS_Galvodex = string.Empty, ad4Link_iOS_Galvodex = string.Empty;

    //Torteren
    string unityGameId_Android_Torteren = string.Empty, admobBannerId_Android_Torteren = string.Empty, admobInterstitialId_Android_Torteren = string.Empty, adcolonyAppId_Android_Torteren = string.Empty, adColonyZoneId_Android_Torteren = string.Empty;
    /// <summary>
    /// Torteren source values, grouped the same way. Picked when UserPref is Torteren.
    /// </summary>
    string unityGameId_iOS_Torteren = string.Empty, admobBannerId_iOS_Torteren = string.Empty, admobInterstitialId_iOS_Torteren = string.Empty, adcolonyAppId_iOS_Torteren = string.Empty, adColonyZoneId_iOS_Torteren = string.Empty;
    string moreAppsLink_Android_Torteren = string.Empty, rateUsLink_Android_Torteren = string.Empty;
    string moreAppsLink_iOS_Torteren = string.Empty, rateUsLink_iOS_Torteren = string.Empty;
    string ad1Link_Android_Torteren = string.Empty, ad2Link_Android_Torteren = string.Empty, ad3Link_Android_Torteren = string.Empty, ad4Link_Android_Torteren = string.Empty;
    string ad1Link_iOS_Torteren = string.Empty, ad2Link_iOS_Torteren = string.Empty, ad3Link_iOS_Torteren = string.Empty, ad4Link_iOS_Torteren = string.Empty;


    /// <summary>
    /// Executed when the object is loaded.
    /// </summary>
    void Awake()
    {
        //Set User Preferences
        SetUserPreferences("Privelin");

        //Set Ad Ids
        SetAdIds(GetUserPreferences());
        // Each setter rereads UserPref instead of reusing the literal, so all three follow
        // whatever SetUserPreferences just stored.
        SetStoreLinks(GetUserPreferences());
        SetAdLinks(GetUserPreferences());
    }

    /// <summary>
    /// Set User Preferences.
    /// </summary>
    /// <param name="_user">User.</param>
    void SetUserPreferences(string _user)
    {
        // Stored in PlayerPrefs so later scenes can read the choice. For example,
        // TaxiSelection.Start positions the main camera from this key.
        PlayerPrefs.SetString("UserPref", _user);
    }

    /// <summary>
    /// Get User Preferences.
    /// </summary>
    string GetUserPreferences()
    {
        // If UserPref was never written, the fallback default matches none of the setters' cases,
        // so nothing is assigned.
        return PlayerPrefs.GetString("UserPref", string.Empty);
    }

    /// <summary>
    /// Set Ad Ids.
    /// </summary>
    /// <param name="_userPref">UserPref.</param>
    void SetAdIds(string _userPref)
    {
        // String switches are case-sensitive, so a differently cased name falls through to default
        // and leaves all five ad identifiers as they were.
        switch (_userPref)
        {
            case "Privelin":
                unityGameId = unityGameId_Android_Privelin;
                admobBannerId = admobBannerId_Android_Privelin;
                admobInterstitialId = admobInterstitialId_Android_Privelin;

                adcolonyAppId = adcolonyAppId_Android_Privelin;
                adcolonyZoneId = adColonyZoneId_Android_Privelin;
                break;

            case "Galvodex":
                unityGameId = unityGameId_Android_Galvodex;
                admobBannerId = admobBannerId_Android_Galvodex;
                admobInterstitialId = admobInterstitialId_Android_Galvodex;

                adcolonyAppId = adcolonyAppId_Android_Galvodex;
                adcolonyZoneId = adColonyZoneId_Android_Galvodex;
                break;

            case "Torteren":
                unityGameId = unityGameId_Android_Torteren;
                admobBannerId = admobBannerId_Android_Torteren;
                admobInterstitialId = admobInterstitialId_Android_Torteren;

                adcolonyAppId = adcolonyAppId_Android_Torteren;
                adcolonyZoneId = adColonyZoneId_Android_Torteren;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Set store links.
    /// </summary>
    /// <param name="_userPref">UserPref.</param>
    void SetStoreLinks(string _userPref)
    {
        // Uses the same three names as SetAdIds and SetAdLinks. Renaming a profile means changing
        // it in all three setters and in TaxiSelection.SetTaxiCamera.
        switch (_userPref)
        {
            case "Privelin":
                moreAppsLink = moreAppsLink_Android_Privelin;
                rateUsLink = rateUsLink_Android_Privelin;
                break;

            case "Galvodex":
                moreAppsLink = moreAppsLink_Android_Galvodex;
                rateUsLink = rateUsLink_Android_Galvodex;
                break;

            case "Torteren":
                moreAppsLink = moreAppsLink_Android_Torteren;
                rateUsLink = rateUsLink_Android_Torteren;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Set ad links.
    /// </summary>
    /// <param name="_userPref">UserPref.</param>
    void SetAdLinks(string _userPref)
    {
        // Copies all four ad links in one case, keeping the group tied to a single profile.
        switch (_userPref)
        {
            case "Privelin":
                ad1Link = ad1Link_Android_Privelin;
                ad2Link = ad2Link_Android_Privelin;
                ad3Link = ad3Link_Android_Privelin;
                ad4Link = ad4Link_Android_Privelin;
                break;

            case "Galvodex":
                ad1Link = ad1Link_Android_Galvodex;
                ad2Link = ad2Link_Android_Galvodex;
                ad3Link = ad3Link_Android_Galvodex;
                ad4Link = ad4Link_Android_Galvodex;
                break;

            case "Torteren":
                ad1Link = ad1Link_Android_Torteren;
                ad2Link = ad2Link_Android_Torteren;
                ad3Link = ad3Link_Android_Torteren;
                ad4Link = ad4Link_Android_Torteren;
                break;

            default:
                break;
        }
    }
}
