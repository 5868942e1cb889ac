/*
 * Shows the level selection screen. Start makes sure at least level 1 is unlocked, then hides the
 * overlay on each unlocked button and marks the highest one as the current LevelId. Tapping an
 * unlocked level moves the marker and stores its id, while tapping a locked one shows a popup for
 * 2 seconds. Select shows an ad and loads the next scene, and a rewarded ad adds coins while this
 * component is enabled.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour
{
    public Transform levels;
    public GameObject popup;

    private int unlockedLevels;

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
        // A stored 0 means nothing has been unlocked yet, so level 1 is unlocked by default.
        if (PlayerPrefs.GetInt("UnlockedLevels", 0).Equals(0))
        {
            PlayerPrefs.SetInt("UnlockedLevels", 1);
        }

        unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels", 0);

        SetCurrentLevel();
    }

    private void SetCurrentLevel()
    {
        for (int i = 1; i <= unlockedLevels; i++)
        {
            // Child 1 of each level button is hidden for every unlocked level, and its being
            // active is what OnLevel treats as locked.
            levels.GetChild(i - 1).GetChild(1).gameObject.SetActive(false);
        }

        levels.GetChild(unlockedLevels - 1).GetChild(0).gameObject.SetActive(true);

        PlayerPrefs.SetInt("LevelId", unlockedLevels);
    }

    public void GetCoins()
    {
        AdsNetwork.ShowIncentiveAd("unity");
    }

    private void GetCoinsReward()
    {
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + 500);
    }

    public void OnLevel(GameObject level)
    {
        if (!level.transform.GetChild(1).gameObject.activeSelf)
        {
            for (int i = 1; i <= unlockedLevels; i++)
            {
                // Level objects must be named with their numeric id, because the name is matched
                // against i and parsed into LevelId.
                if (i.ToString().Equals(level.name))
                {
                    level.transform.GetChild(0).gameObject.SetActive(true);
                }
                else
                {
                    levels.GetChild(i - 1).GetChild(0).gameObject.SetActive(false);
                }
            }

            PlayerPrefs.SetInt("LevelId", int.Parse(level.name));
        }
        else if (!popup.activeSelf)
        {
            StartCoroutine(ShowPopup());
        }
    }

    private IEnumerator ShowPopup()
    {
        popup.SetActive(true);
        yield return new WaitForSeconds(2);
        popup.SetActive(false);
    }

    public void OnSelect()
    {
        AdsNetwork.ShowNonIncentiveAd("chartboost", true, false, true, true, true);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void OnBack()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }
}
