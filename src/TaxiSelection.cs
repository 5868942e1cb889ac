using System.Collections;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Taxi chooser screen. One child of taxis is shown at a time, the choice is saved as "TaxiId", and
/// each taxi's lock state is saved as "Taxi1" to "Taxi3" in PlayerPrefs.
/// </summary>
public class TaxiSelection : MonoBehaviour
{
    //User Defined Variables
    public Text coins;
    public Transform taxis;
    public Image speed, power, fuel;
    public GameObject taxiPrice, taxiUnlock;
    public GameObject popup1, popup2;

    //Internal Variables
    private int selectedTaxi;

    /// <summary>
    /// Executed when this script becomes enabled.
    /// </summary>
    void OnEnable()
    {
        // Coins are credited only while this screen is enabled, and OnDisable removes the handler
        // again.
        AdsNetwork.IncentiveAdReward += GetCoinsReward;
    }

    /// <summary>
    /// Executed when this script becomes disabled.
    /// </summary>
    void OnDisable()
    {
        // Without this the static event keeps pointing at this screen after it is disabled or
        // destroyed.
        AdsNetwork.IncentiveAdReward -= GetCoinsReward;
    }

    /// <summary>
    /// Executed before the first frame update.
    /// </summary>
    void Start()
    {
        //Set Default Values
        SetTotalCoins();

        //Enable First Taxi
        if (PlayerPrefs.GetString("Taxi1", "Locked").Equals("Locked"))
        {
            // Taxi 1 is always owned, so a first run has something to drive.
            PlayerPrefs.SetString("Taxi1", "Unlocked");
        }

        //Get Selected Taxi
        if (PlayerPrefs.GetInt("TaxiId", 0).Equals(0))
        {
            // A TaxiId of 0 means nothing is saved yet. Ids are 1-based, matching the "Taxi1" keys
            // and child index id - 1.
            PlayerPrefs.SetInt("TaxiId", 1);
        }
        selectedTaxi = PlayerPrefs.GetInt("TaxiId", 0);

        //Set Taxi Camera
        SetTaxiCamera(PlayerPrefs.GetString("UserPref", string.Empty));

        //Display Selected Taxi
        EnableSelectedTaxi();
    }

    /// <summary>
    /// Set total coins.
    /// </summary>
    void SetTotalCoins()
    {
        coins.text = PlayerPrefs.GetInt("Coins", 0).ToString();
    }

    /// <summary>
    /// Set Taxi Camera For Each Model
    /// </summary>
    /// <param name="_userPref">UserPref</param>
    void SetTaxiCamera(string _userPref)
    {
        switch (_userPref)
        {
            case "Privelin":
                // Camera position depends on the "UserPref" value. Any other value leaves the
                // camera where the scene put it.
                GameObject.Find("Main Camera").transform.position = new Vector3(0.5f, 1.25f, -10f);
                break;

            case "Galvodex":
                GameObject.Find("Main Camera").transform.position = new Vector3(-3.5f, 0.4f, -10f);
                break;

            case "Torteren":
                GameObject.Find("Main Camera").transform.position = new Vector3(-2.75f, 0f, -10f);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Display Selected Taxi With Its Properties(Speed, Power, Fuel).
    /// </summary>
    void EnableSelectedTaxi()
    {
        //Display Selected Taxi
        taxis.GetChild(selectedTaxi - 1).gameObject.SetActive(true);

        //Set Taxi Properties
        SetTaxiProperties(selectedTaxi);

        // Only an unlocked taxi is saved as the choice, so browsing a locked one leaves TaxiId
        // unchanged.
        if (PlayerPrefs.GetString("Taxi" + selectedTaxi, "Locked").Equals("Unlocked"))
        {
            PlayerPrefs.SetInt("TaxiId", selectedTaxi);

            taxiPrice.SetActive(false);
            taxiUnlock.SetActive(false);
        }
        else
        {
            taxiPrice.SetActive(true);
            taxiUnlock.SetActive(true);
        }
    }

    /// <summary>
    /// Set Taxi Properties(Speed, Power, Fuel) For Selected Taxi.
    /// </summary>
    /// <param name="carId">Car id.</param>
    void SetTaxiProperties(int carId)
    {
        switch (carId)
        {
            case 1:
                speed.fillAmount = 0.6f;
                power.fillAmount = 0.7f;
                fuel.fillAmount = 0.5f;

                // OnUnlock parses this text back, so each price must stay a plain integer string.
                taxiPrice.transform.GetChild(0).GetComponent<Text>().text = "0";
                break;

            case 2:
                speed.fillAmount = 0.7f;
                power.fillAmount = 0.8f;
                fuel.fillAmount = 0.6f;

                taxiPrice.transform.GetChild(0).GetComponent<Text>().text = "50000";
                break;

            case 3:
                speed.fillAmount = 0.8f;
                power.fillAmount = 0.9f;
                fuel.fillAmount = 0.7f;

                taxiPrice.transform.GetChild(0).GetComponent<Text>().text = "750000";
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Get Extra Coins By Watching Ad.
    /// </summary>
    public void GetCoins()
    {
        AdsNetwork.ShowIncentiveAd("unity");
    }

    /// <summary>
    /// Reward After Each Ad Watched.
    /// </summary>
    void GetCoinsReward()
    {
        // Each finished rewarded ad adds 500 coins.
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + 500);

        SetTotalCoins();
    }

    /// <summary>
    /// Traverse To Right Taxi.
    /// </summary>
    public void OnRightArrow()
    {
        // Stops at taxi 3. After the step the taxi just left is child selectedTaxi - 2; moving
        // from 1 to 2 hides child 0.
        if (selectedTaxi < 3)
        {
            selectedTaxi++;
        }

        //Hide Overlayed Cars
        taxis.GetChild(selectedTaxi - 2).gameObject.SetActive(false);

        //Display Selected Taxi
        EnableSelectedTaxi();
    }

    /// <summary>
    /// Traverse To Left Taxi.
    /// </summary>
    public void OnLeftArrow()
    {
        // Stops at taxi 1. After the step the taxi just left is child selectedTaxi; moving from 3
        // to 2 hides child 2.
        if (selectedTaxi > 1)
        {
            selectedTaxi--;
        }

        //Hide Overlayed Cars
        taxis.GetChild(selectedTaxi).gameObject.SetActive(false);

        //Display Selected Taxi
        EnableSelectedTaxi();
    }

    /// <summary>
    /// Unlock Selected Taxi.
    /// </summary>
    public void OnUnlock()
    {
        // Both the balance and the price are read from UI text. For example, 60000 coins against a
        // 50000 price leaves 10000.
        int coinsAmount = int.Parse(coins.text);

        if (coinsAmount >= int.Parse(taxiPrice.transform.GetChild(0).GetComponent<Text>().text))
        {
            PlayerPrefs.SetInt("Coins", coinsAmount - int.Parse(taxiPrice.transform.GetChild(0).GetComponent<Text>().text));
            SetTotalCoins();

            PlayerPrefs.SetString("Taxi" + selectedTaxi, "Unlocked");
            EnableSelectedTaxi();

            // Skips starting a second two-second timer while the popup is already shown.
            if (!popup1.activeSelf)
            {
                StartCoroutine(ShowPopup(popup1));
            }
        }
        else
        {
            if (!popup2.activeSelf)
            {
                StartCoroutine(ShowPopup(popup2));
            }
        }
    }

    /// <summary>
    /// Display popup.
    /// </summary>
    /// <returns>The popup.</returns>
    IEnumerator ShowPopup(GameObject _gameObject)
    {
        _gameObject.SetActive(true);

        yield return new WaitForSeconds(2f);
        _gameObject.SetActive(false);
    }

    /// <summary>
    /// Traverse To Next Scene.
    /// </summary>
    public void OnSelect()
    {
        // The level scene must sit directly after this one in the build order, and the previous
        // screen directly before it.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    /// <summary>
    /// Traverse To Previous Scene.
    /// </summary>
    public void OnBack()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }
}
