/*
 * Runs a per-level countdown shown as m:ss text and fails the level when it reaches zero. Start
 * picks the starting text from the saved LevelId, parses it back into minutes and seconds, and
 * then ticks once per second. At 0:00 the tick stops repeating, shows an ad, sets time scale to
 * zero, opens the fail panel and plays the fail clip.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeCounter : MonoBehaviour
{
    //User Defined Variables
    [Header("Time Variables")]
    public Text time;

    [Header("Level Fail Variables")]
    public GameObject failPanel;
    public AudioClip fail;

    //Internal Variables
    int minutes, seconds;

    /// <summary>
    /// Executed before the first frame update.
    /// </summary>
    void Start()
    {
        // A level id with no case leaves the scene's text unchanged. That text must still be in
        // m:ss form, or the parse below throws.
        SetLevelTime(PlayerPrefs.GetInt("LevelId", 0));

        minutes = int.Parse(time.text.Split(':')[0]);
        seconds = int.Parse(time.text.Split(':')[1]);

        // First tick after one second, then every second. CancelInvoke at 0:00 is the only place
        // the repeating call stops.
        InvokeRepeating("StartCountDown", 1f, 1f);
    }

    /// <summary>
    /// Count Down Time.
    /// </summary>
    void StartCountDown()
    {
        //Cross Check Seconds
        if (seconds == 0)
        {
            // Borrows a minute when seconds are at zero. For example, 2:00 becomes minutes 1 and
            // seconds 60, and the decrement below gives 1:59.
            seconds = 60;
            minutes--;
        }

        seconds--;

        // Pads single-digit seconds, so 5 seconds shows as 1:05 rather than 1:5.
        if (seconds.ToString().Length == 1)
        {
            time.text = minutes.ToString() + ":0" + seconds.ToString();
        }
        else
        {
            time.text = minutes.ToString() + ":" + seconds.ToString();
        }
  
        // The end check compares the rendered text. Minutes 0 with padded seconds 0 produce
        // exactly 0:00.
        if (time.text.Equals("0:00"))
        {
            CancelInvoke();
            AdsNetwork.ShowNonIncentiveAd("unity", true, true, true, true, true);

            //Pause Level
            Time.timeScale = 0f;

            //Display Level Fail Panel
            failPanel.SetActive(true);

            //Play Level Fail Sound
            GameObject.Find("Main Camera").GetComponent<AudioSource>().PlayOneShot(fail);
        }
    }

    /// <summary>
    /// Set Time For Each Level Dynamically.
    /// </summary>
    /// <param name="levelId">Level Id.</param>
    void SetLevelTime(int levelId)
    {
        // Several levels share a duration. Case 12 appears before 11, but switch order does not
        // affect which case matches.
        switch (levelId)
        {
            case 1:
                time.text = "2:00";
                break;

            case 2:
                time.text = "4:00";
                break;

            case 3:
                time.text = "6:00";
                break;

            case 4:
                time.text = "6:00";
                break;

            case 5:
                time.text = "8:00";
                break;

            case 6:
                time.text = "8:00";
                break;

            case 7:
                time.text = "8:00";
                break;

            case 8:
                time.text = "8:00";
                break;

            case 9:
                time.text = "12:00";
                break;

            case 10:
                time.text = "6:00";
                break;

            case 12:
                time.text = "10:00";
                break;

            case 11:
                time.text = "8:00";
                break;

            default:
                break;
        }
    }
}
