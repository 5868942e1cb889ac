/*
 * Turns on one of the three userUI objects and turns off the other two, according to the UserPref
 * string saved in PlayerPrefs; this happens in Awake, before any Start runs.
 */
using UnityEngine;

public class SetUI : MonoBehaviour
{
    public GameObject[] userUI;

    void Awake()
    {
        // An unset or unmatched value hits no case and leaves all three objects as they are;
        // userUI needs at least three elements.
        switch (PlayerPrefs.GetString("UserPref", string.Empty))
        {
            case "Privelin":
                userUI[0].SetActive(true);
                userUI[1].SetActive(false);
                userUI[2].SetActive(false);
                break;

            case "Galvodex":
                userUI[0].SetActive(false);
                userUI[1].SetActive(true);
                userUI[2].SetActive(false);
                break;

            case "Torteren":
                userUI[0].SetActive(false);
                userUI[1].SetActive(false);
                userUI[2].SetActive(true);
                break;
        }
    }
}
