/*
 * Turns on the level chosen by LevelId, taken as a 1-based child of this object, and then runs
 * that level's children as tasks one at a time. A task ends by deactivating itself. Each frame the
 * next sibling is then activated, and after the last task the win panel appears 2.5 seconds later.
 * The win step fills the panel with the remaining time and rewards, adds the coins, may unlock the
 * next level and plays the win sound.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    private Transform activeLevel;
    private Transform activeTask;

    private GameObject winPanel;
    private Text time;

    public AudioClip win;

    private void Start()
    {
        Transform mainCanvas = FindObjectOfType<Canvas>().transform;

        time = GameObject.Find("TimeBar").transform.GetComponentInChildren<Text>();
        // The win panel is the third-to-last child of the first Canvas found, and the time text
        // comes from the "TimeBar" label.
        winPanel = mainCanvas.GetChild(mainCanvas.childCount - 3).gameObject;

        EnableSelectedLevel(PlayerPrefs.GetInt("LevelId", 0));
        EnableFirstTask(activeLevel);
    }

    private void Update()
    {
        EnableNextTask(activeLevel);
    }

    private void EnableSelectedLevel(int _levelId)
    {
        activeLevel = transform.GetChild(_levelId - 1);
        activeLevel.gameObject.SetActive(true);
    }

    private void EnableFirstTask(Transform _selectedLevel)
    {
        activeTask = _selectedLevel.GetChild(0);
        activeTask.gameObject.SetActive(true);
    }

    private void EnableNextTask(Transform _selectedLevel)
    {
        // After the last task activeTask is null, so this branch and the win coroutine run only
        // once.
        if (activeTask != null && !activeTask.gameObject.activeSelf)
        {
            if (activeTask.GetSiblingIndex() < _selectedLevel.childCount - 1)
            {
                activeTask = _selectedLevel.GetChild(activeTask.GetSiblingIndex() + 1);
                activeTask.gameObject.SetActive(true);
            }
            else
            {
                activeTask = null;

                // WaitForSeconds uses scaled time, so a pause during these 2.5 seconds lengthens
                // the wait.
                StartCoroutine(WaitForWinPanel(2.5f));
            }
        }
    }

    private IEnumerator WaitForWinPanel(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        Time.timeScale = 0;
        AdsNetwork.ShowNonIncentiveAd("unity", true, true, true, true, true);
        winPanel.SetActive(true);

        // Child 0 of the win panel holds rows 1 to 4, and each row's first child is a Text for
        // time, time reward, level reward and total.
        winPanel.transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().text = time.text;
        winPanel.transform.GetChild(0).GetChild(2).GetChild(0).GetComponent<Text>().text = GetTimeReward(time.text).ToString();
        winPanel.transform.GetChild(0).GetChild(3).GetChild(0).GetComponent<Text>().text = GetLevelReward(PlayerPrefs.GetInt("LevelId", 0)).ToString();
        winPanel.transform.GetChild(0).GetChild(4).GetChild(0).GetComponent<Text>().text = (GetTimeReward(time.text) + GetLevelReward(PlayerPrefs.GetInt("LevelId", 0))).ToString();

        // For example, "01:30" left on level 2 adds 450 + 4000 = 4450 coins.
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + GetTimeReward(time.text) + GetLevelReward(PlayerPrefs.GetInt("LevelId", 0)));

        // A new level unlocks only when the player beats the highest unlocked level and a next
        // level exists under this object, so replaying an older level or winning the last one
        // unlocks nothing.
        if (PlayerPrefs.GetInt("LevelId", 0) == PlayerPrefs.GetInt("UnlockedLevels", 0) && PlayerPrefs.GetInt("LevelId", 0) < transform.childCount)
        {
            PlayerPrefs.SetInt("UnlockedLevels", PlayerPrefs.GetInt("UnlockedLevels", 0) + 1);
        }

        GameObject.Find("Main Camera").GetComponent<AudioSource>().PlayOneShot(win);
    }

    /// <summary>
    /// Expects "minutes:seconds" text. For example, "01:30" is 90 seconds times 5, so 450 coins.
    /// </summary>
    private int GetTimeReward(string _remainingTime)
    {
        int minutes = int.Parse(_remainingTime.Split(':')[0]);
        int seconds = int.Parse(_remainingTime.Split(':')[1]);

        return ((minutes * 60) + seconds) * 5;
    }

    /// <summary>
    /// Each level's reward is 2000 times a multiplier, so level 9 gives 12000. Levels outside 1 to
    /// 12 give 0.
    /// </summary>
    private int GetLevelReward(int levelId)
    {
        int initialLevelReward = 2000;
        int levelReward = 0;

        switch (levelId)
        {
            case 1:
                levelReward = initialLevelReward;
                break;

            case 2:
                levelReward = 2 * initialLevelReward;
                break;

            case 3:
                levelReward = 3 * initialLevelReward;
                break;

            case 4:
                levelReward = 3 * initialLevelReward;
                break;

            case 5:
                levelReward = 4 * initialLevelReward;
                break;

            case 6:
                levelReward = 4 * initialLevelReward;
                break;

            case 7:
                levelReward = 4 * initialLevelReward;
                break;

            case 8:
                levelReward = 4 * initialLevelReward;
                break;

            case 9:
                levelReward = 6 * initialLevelReward;
                break;

            case 10:
                levelReward = 3 * initialLevelReward;
                break;

            case 11:
                levelReward = 5 * initialLevelReward;
                break;

            case 12:
                levelReward = 4 * initialLevelReward;
                break;

            default:
                break;
        }

        return levelReward;
    }
}
