/*
 * Loads a StartApp ad at start, and passes each Escape release to the StartApp wrapper, quitting
 * when the wrapper returns false.
 */
using StartApp;
using UnityEngine;

public class StartAppBackPlugin : MonoBehaviour
{
    void Start()
    {
        StartAppWrapper.loadAd();
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Handle case when back button pressed
            if (!StartAppWrapper.onBackPressed(gameObject.name))
            {
                exit();
            }
        }
    }

    void exit()
    {
        Application.Quit();
    }
}
