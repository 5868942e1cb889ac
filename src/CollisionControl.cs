using System.Collections;
using UnityEngine;

/// <summary>
/// Pauses this spline mover while a taxi or traffic car is in its trigger.
/// </summary>
public class CollisionControl : MonoBehaviour
{
    private void OnTriggerEnter(Collider collider)
    {
        if (collider.tag.Equals("Taxi") || collider.tag.Equals("Traffic"))
        {
            gameObject.GetComponent<SWS.splineMove>().Pause(0);
        }
    }

    private void OnTriggerExit(Collider collider)
    {
        if (collider.tag.Equals("Taxi") || collider.tag.Equals("Traffic"))
        {
            // Each exit starts a separate 5-second timer. A car that re-enters within that time is
            // still resumed when the older timer ends.
            StartCoroutine(WaitForResume());
        }
    }

    private IEnumerator WaitForResume()
    {
        yield return new WaitForSeconds(5);

        gameObject.GetComponent<SWS.splineMove>().Resume();
    }
}
