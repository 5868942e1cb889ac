/*
 * Drives the main menu: its buttons start play, open links or request a rewarded ad, and Escape
 * shows an ad and opens an exit confirmation panel. The reward handler is subscribed only while
 * this component is enabled, so a completed rewarded ad adds coins only while the menu is active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject exitPanel;

    private void OnEnable()
    {
        AdsNetwork.IncentiveAdReward += GetCoinsReward;
    }

    private void OnDisable()
    {
        AdsNetwork.IncentiveAdReward -= GetCoinsReward;
    }

    void Start()
    {
    }

    void Update()
    {
        // GetKey stays true on every frame the key is held, so the activeSelf check stops the ad
        // and panel from repeating.
        if (Input.GetKey(KeyCode.Escape) && !exitPanel.activeSelf)
        {
            AdsNetwork.ShowNonIncentiveAd("adcolony", true, true, true, true, true);

            exitPanel.SetActive(true);
        }
    }

    public void GetCoins()
    {
        AdsNetwork.ShowIncentiveAd("unity");
    }

    void GetCoinsReward()
    {
        // A missing Coins key reads as 0, so the first reward stores 500.
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + 500);
    }


    public void OnPlay()
    {
        AdsNetwork.ShowNonIncentiveAd("admob", true, true, true, true, true);

        // Load next scene
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void OnMore()
    {
        Application.OpenURL(UserPreferences.moreAppsLink);
    }

    public void OnRate()
    {
        Application.OpenURL(UserPreferences.rateUsLink);
    }

    public void OnYes()
    {
        Application.Quit();
    }

    public void OnNo()
    {
        exitPanel.SetActive(false);
        Time.timeScale = 1;
    }
}
