using System.Collections;
using UnityEngine;

/// <summary>
/// Pauses this spline mover while a taxi or traffic car is in its trigger.
/// </summary>
public class CollisionControl : MonoBehaviour
{
    private int carsInTrigger = 0;

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.tag.Equals("Taxi") || collider.tag.Equals("Traffic"))
        {
            carsInTrigger++;
            gameObject.GetComponent<SWS.splineMove>().Pause(0);
        }
    }

    private void OnTriggerExit(Collider collider)
    {
        if (collider.tag.Equals("Taxi") || collider.tag.Equals("Traffic"))
        {
            // Each exit restarts the 5-second timer, and the mover resumes only when no car is left
            // in the trigger.
            carsInTrigger--;
            StopAllCoroutines();
            StartCoroutine(WaitForResume());
        }
    }

    private IEnumerator WaitForResume()
    {
        yield return new WaitForSeconds(5);

        if (carsInTrigger == 0)
        {
            gameObject.GetComponent<SWS.splineMove>().Resume();
        }
    }
}
