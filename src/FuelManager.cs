/*
 * Shrinks a fuel bar's horizontal scale over time, at a rate set by the capacity of the selected
 * taxi. Once the scale falls below zero, it shows an ad, pauses the game, opens the fail panel and
 * plays the fail sound.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FuelManager : MonoBehaviour
{
    public RectTransform fuelBar;
    private float fuelCapacity;

    public GameObject failPanel;

    public AudioClip fail;

    private void Start()
    {
        SetFuelCapacity(PlayerPrefs.GetInt("TaxiId", 0));

        StartCoroutine(ConsumeFuel());
    }

    /// <summary>
    /// Only taxi ids 1 to 3 set a capacity, and any other id leaves the field at its default of 0.
    /// </summary>
    private void SetFuelCapacity(int taxiId)
    {
        switch (taxiId)
        {
            case 1:
                fuelCapacity = 70000;
                break;

            case 2:
                fuelCapacity = 80000;
                break;

            case 3:
                fuelCapacity = 90000;
                break;

            default:
                break;
        }
    }

    private IEnumerator ConsumeFuel()
    {
        float tickStart = Time.time;
        yield return new WaitForSeconds(0.01f);

        // The check runs before the decrement, so the bar can go slightly negative and the fail
        // branch runs on the next tick.
        if (fuelBar.localScale.x >= 0f)
        {
            // This takes 1/capacity off per 0.01s of the time that the tick took, however many
            // frames that was. For example, capacity 70000 drains a full bar in 700s.
            fuelBar.localScale = new Vector3(fuelBar.localScale.x - (Time.time - tickStart) / 0.01f / fuelCapacity, fuelBar.localScale.y, fuelBar.localScale.z);

            StartCoroutine(ConsumeFuel());
        }
        else
        {
            AdsNetwork.ShowNonIncentiveAd("unity", true, true, true, true, true);

            // A timeScale of 0 stops scaled time, and the "Main Camera" object must carry an
            // AudioSource for the fail sound.
            Time.timeScale = 0;
            failPanel.SetActive(true);
            GameObject.Find("Main Camera").GetComponent<AudioSource>().PlayOneShot(fail);
        }
    }
}
