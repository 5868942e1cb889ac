/*
 * Handles the driving screen's buttons. The gear button flips a direction that sets the sign of
 * the throttle value, and throttle and brake are published in static fields. Pause, resume, home,
 * restart and next buttons change timeScale, show ads and load scenes, and a rewarded ad adds
 * coins while this component is enabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameUI : MonoBehaviour
{
    public Transform taxis;
    private Transform activeTaxi;

    /// <summary>
    /// 1 means drive and -1 reverse. It only matters when the throttle is pressed.
    /// </summary>
    private int direction = 1;

    /// <summary>
    /// Static, so other scripts can read the inputs without a reference. Start resets both values
    /// because static fields keep their values across scene loads.
    /// </summary>
    public static float acceleration = 0;
    public static float brake = 0;

    public GameObject gear;

    public GameObject pausePanel;

    private void OnEnable()
    {
        AdsNetwork.IncentiveAdReward += GetCoinsReward;
    }

    private void OnDisable()
    {
        AdsNetwork.IncentiveAdReward -= GetCoinsReward;
    }

    private void Start()
    {
        // TaxiId is 1-based, so id 1 selects the first child of taxis.
        activeTaxi = taxis.GetChild(PlayerPrefs.GetInt("TaxiId", 0) - 1);
        acceleration = 0;
        brake = 0;
    }

    public void OnGear()
    {
        if (direction == 1)
        {
            direction = -1;

            // The sprite path is "UI/" + the "UserPref" string + "/ReverseGear" and must exist
            // under a Resources folder.
            gear.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/" + PlayerPrefs.GetString("UserPref", string.Empty) + "/ReverseGear");
        }
        else
        {
            direction = 1;

            gear.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/" + PlayerPrefs.GetString("UserPref", string.Empty) + "/DriveGear");
        }
    }

    /// <summary>
    /// The sign is taken at press time, so switching gear while the button is held changes nothing
    /// until it is pressed again.
    /// </summary>
    public void OnRaceDown()
    {
        if (direction == 1)
        {
            acceleration = 1;
        }
        else
        {
            acceleration = -1;
        }
    }

    public void OnRaceUp()
    {
        acceleration = 0;
    }

    public void OnBrakeDown()
    {
        brake = 1;
    }

    public void OnBrakeUp()
    {
        brake = 0;
    }

    public void OnPause()
    {
        Time.timeScale = 0;
        AdsNetwork.ShowNonIncentiveAd("startapp", true, false, true, true, true);
        pausePanel.SetActive(true);

        // The third child from the end of the active taxi is hidden while paused and shown again
        // by OnResume, so the taxi's child order must keep that object in this place.
        activeTaxi.GetChild(activeTaxi.childCount - 3).gameObject.SetActive(false);
    }

    public void OnHome()
    {
        Time.timeScale = 1;
        AdsNetwork.ShowNonIncentiveAd("unity", true, false, true, true, true);
        SceneManager.LoadScene(1);
    }

    public void OnResume()
    {
        Time.timeScale = 1;
        pausePanel.SetActive(false);

        activeTaxi.GetChild(activeTaxi.childCount - 3).gameObject.SetActive(true);
    }

    public void OnRestart()
    {
        Time.timeScale = 1;
        AdsNetwork.ShowNonIncentiveAd("unity", true, false, true, true, true);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void OnRate()
    {
        Application.OpenURL(UserPreferences.rateUsLink);
    }

    public void OnNext()
    {
        Time.timeScale = 1;
        AdsNetwork.ShowNonIncentiveAd("admob", true, true, true, true, true);

        // LevelId is increased before the load, so the level scene that follows starts the next
        // level.
        PlayerPrefs.SetInt("LevelId", PlayerPrefs.GetInt("LevelId", 0) + 1);

        // This moves two scenes back in build order, so the scene list must keep that spacing.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 2);
    }

    public void GetCoins()
    {
        AdsNetwork.ShowIncentiveAd("unity");
    }

    private void GetCoinsReward()
    {
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + 500);
    }
}
