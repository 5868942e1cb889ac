/*
 * Keeps the taxi's remaining hits only as the text "X<n>" on the HitsBar label, starting from a
 * value set by the taxi id. Each collision removes one hit, and the one that reaches zero shows an
 * ad, pauses the game, opens the fail panel and plays the fail sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthManager : MonoBehaviour
{
    private Text health;
    private GameObject failPanel;

    public AudioClip fail;

    private void Start()
    {
        Transform mainCanvas = FindObjectOfType<Canvas>().transform;

        health = GameObject.Find("HitsBar").transform.GetComponentInChildren<Text>();
        // The fail panel is the second-to-last child of the first Canvas found, so the canvas
        // child order must keep it there.
        failPanel = mainCanvas.GetChild(mainCanvas.childCount - 2).gameObject;

        SetHealth(PlayerPrefs.GetInt("TaxiId", 0));
    }

    private void SetHealth(int taxiId)
    {
        switch (taxiId)
        {
            case 1:
                health.text = "X10";
                break;

            case 2:
                health.text = "X15";
                break;

            case 3:
                health.text = "X20";
                break;

            default:
                break;
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        // The label is the only store of hits: "X15" split on 'X' gives "15". Once hits is 0,
        // later collisions change nothing.
        int hits = int.Parse(health.text.Split('X')[1]);

        if (hits >= 1)
        {
            hits--;
            health.text = "X" + hits;

            if (hits == 0)
            {
                AdsNetwork.ShowNonIncentiveAd("unity", true, true, true, true, true);

                Time.timeScale = 0;
                failPanel.SetActive(true);
                GameObject.Find("Main Camera").GetComponent<AudioSource>().PlayOneShot(fail);
            }
        }
    }
}
