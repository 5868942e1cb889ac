using System.Collections;

using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Fills a bar while the grounded wheels touch "Parking" colliders. A full bar freezes the taxi and
/// switches to its onboard camera so passengers can walk. Finishing a "Pick" or "Drop" holder
/// returns control to the player.
/// </summary>
public class VehicleParking : MonoBehaviour
{
    //Internal Variables
    Transform parkingArea;
    RectTransform parkingBar;
    Fading fading;

    /// <summary>
    /// Executed before the first frame update.
    /// </summary>
    void Start()
    {
        //Initialize Variables
        Transform canvas = FindObjectOfType<Canvas>().transform;

        // The bar is taken as the first grandchild of the first Canvas found. Its parent panel is
        // shown and hidden with it.
        parkingBar = canvas.GetChild(0).GetChild(0).GetComponent<RectTransform>();
        fading = FindObjectOfType<Fading>();
    }

    /// <summary>
    /// Executed every frame.
    /// </summary>
    void Update()
    {
        // A fill starts only when the taxi becomes parked. The bar's active state marks that a
        // fill is already running.
        if (IsVehicleParked() == true && parkingBar.gameObject.activeSelf == false)
        {
            parkingBar.gameObject.SetActive(true);
            parkingBar.transform.parent.gameObject.SetActive(true);

            StartCoroutine(FillParkingBar(parkingBar));
        }
        else if (IsVehicleParked() == false && parkingBar.gameObject.activeSelf == true)
        {
            parkingBar.gameObject.SetActive(false);
            parkingBar.transform.parent.gameObject.SetActive(false);

            // Empties the bar so the next stop fills from zero.
            parkingBar.localScale = new Vector3(0f, 1f, 1f);
        }
    }

    /// <summary>
    /// Executed when collides with object.
    /// </summary>
    /// <param name="_collider">Collider.</param>
    void OnTriggerEnter(Collider _collider)
    {
        // Keeps the bay root, the parent of the trigger collider. WalkCivilians uses it to find
        // passengers and spawn points.
        parkingArea = _collider.transform.parent;
    }

    /// <summary>
    /// Executed when leave the collider.
    /// </summary>
    /// <param name="_collider">Collider.</param>
    void OnTriggerExit(Collider _collider)
    {
        // Any trigger exit clears the bay, even one that is not a bay.
        parkingArea = null;
    }

    /// <summary>
    /// Executed while the object stays inside the collider.
    /// </summary>
    /// <param name="_collider">Collider.</param>
    void OnTriggerStay(Collider _collider)
    {
        //Pick Passengers
        if (_collider.transform.parent.parent.name.Equals("Pick") && isPassengersPicked(_collider.transform.parent.parent) && _collider.transform.parent.parent.gameObject.activeSelf)
        {
            //Hide Passengers Holder
            _collider.transform.parent.parent.gameObject.SetActive(false);

            //Switch Camera
            fading.FadeOut();
            // Pick is done once every passenger child is inactive. After the fade, physics and the
            // follow camera come back.
            StartCoroutine(SwitchCamera("Follow"));
        }

        //Drop Passengers
        if (_collider.transform.parent.parent.name.Equals("Drop") && isPassengersDropped(_collider.transform.parent.parent) && _collider.transform.parent.parent.gameObject.activeSelf)
        {
            //Hide Passengers Holder
            _collider.transform.parent.parent.gameObject.SetActive(false);

            //Switch Camera
            fading.FadeOut();
            // Drop is done once every passenger still shown is within 0.5 of its destination.
            StartCoroutine(SwitchCamera("Follow"));
        }
    }

    /// <summary>
    /// Get Vehicle Wheels.
    /// </summary>
    /// <returns>The wheel colliders.</returns>
    WheelCollider[] GetWheelColliders()
    {
        return gameObject.GetComponentsInChildren<WheelCollider>();
    }

    /// <summary>
    /// Detect Wheel Raycast Output.
    /// </summary>
    /// <returns>The wheel hit.</returns>
    /// <param name="_wheelCollider">Wheel collider.</param>
    WheelHit GetWheelHit(WheelCollider _wheelCollider)
    {
        WheelHit hit;
        _wheelCollider.GetGroundHit(out hit);

        return hit;
    }

    /// <summary>
    /// Return vehicle parking status.
    /// </summary>
    /// <returns><c>true</c>, if vehicle is parked, <c>false</c> otherwise.</returns>
    bool IsVehicleParked()
    {
        // Airborne wheels report no collider and are skipped. With every wheel off the ground the
        // vehicle is not parked.
        bool grounded = false;
        for (int i = 0; i < GetWheelColliders().Length; i++)
        {
            if (GetWheelHit(GetWheelColliders()[i]).collider != null)
            {
                grounded = true;
                if (GetWheelHit(GetWheelColliders()[i]).collider.name.Equals("Parking") == false)
                {
                    return false;
                }
            }
        }

        return grounded;
    }

    /// <summary>
    /// Animate Parking Bar.
    /// </summary>
    /// <returns>The parking bar.</returns>
    IEnumerator FillParkingBar(RectTransform _parkingBar)
    {
        // Advances one step per frame at 0.01 a step, so a full bar takes about 100 frames.
        yield return new WaitForSeconds(0f);
        // Leaving the bay hides the bar, and that ends the chain of steps.
        if (_parkingBar.gameObject.activeSelf)
        {
            _parkingBar.localScale = new Vector3(_parkingBar.localScale.x + 0.01f, 1f, 1f);

            if (_parkingBar.localScale.x < 1f)
            {
                StartCoroutine(FillParkingBar(_parkingBar));
            }
            else
            {
                // Physics stays frozen until a Pick or Drop switches back to Follow.
                gameObject.GetComponent<Rigidbody>().isKinematic = true;

                //Switch Camera
                fading.FadeOut();
                StartCoroutine(SwitchCamera("Fixed"));
            }
        }
    }

    /// <summary>
    /// Switch between fixed and follow camera.
    /// </summary>
    /// <returns>The camera.</returns>
    IEnumerator SwitchCamera(string mode)
    {
        if (mode.Equals("Fixed"))
        {
            // The 2-second wait lets the fade-out cover the camera switch before fading back in.
            yield return new WaitForSeconds(2f);

            gameObject.GetComponentInChildren<Camera>().enabled = true;
            fading.FadeIn();

            StartCoroutine(WalkCivilians(0.5f));
        }
        else if (mode.Equals("Follow"))
        {
            yield return new WaitForSeconds(2f);

            gameObject.GetComponent<Rigidbody>().isKinematic = false;
            gameObject.GetComponentInChildren<Camera>().enabled = false;
            fading.FadeIn();
        }
    }

    /// <summary>
    /// Start walking the civilians.
    /// </summary>
    IEnumerator WalkCivilians(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        //Spawn Dropping Passengers
        if (parkingArea.parent.name.Equals("Drop"))
        {
            // Child 0 is skipped. Passenger i goes to spawn point childCount - i, so with 3 points
            // passenger 1 takes point 2 and passenger 2 takes point 1.
            for (int i = 1; i < parkingArea.parent.childCount; i++)
            {
                parkingArea.parent.GetChild(i).position = parkingArea.GetChild(0).GetChild(parkingArea.GetChild(0).childCount - i).position;
                parkingArea.parent.GetChild(i).gameObject.SetActive(true);
            }
        }

        CivilianWalk[] civilians = parkingArea.parent.GetComponentsInChildren<CivilianWalk>();
        foreach (CivilianWalk civilian in civilians)
        {
            civilian.enabled = true;
        }
    }

    /// <summary>
    /// Checks passengers picked or not.
    /// </summary>
    /// <returns><c>true</c>, if passengers are picked, <c>false</c> otherwise.</returns>
    /// <param name="_transform">Transform.</param>
    bool isPassengersPicked(Transform _transform)
    {
        // Child 0 is skipped. A holder with no passenger children counts as picked.
        for (int i = 1; i < _transform.childCount; i++)
        {
            if (_transform.GetChild(i).gameObject.activeSelf)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Checks passengers dropped or not.
    /// </summary>
    /// <returns><c>true</c>, if passengers are dropped, <c>false</c> otherwise.</returns>
    /// <param name="_transform">Transform.</param>
    bool isPassengersDropped(Transform _transform)
    {
        bool dropped = false;
        for (int i = 1; i < _transform.childCount; i++)
        {
            // An agent whose path is still pending is still walking, so remainingDistance is only
            // read once a path exists. Passengers that have arrived and hidden are done.
            if (_transform.GetChild(i).gameObject.activeSelf)
            {
                if (_transform.GetChild(i).GetComponent<NavMeshAgent>().pathPending || _transform.GetChild(i).GetComponent<NavMeshAgent>().remainingDistance > 0.5f)
                {
                    return false;
                }

                dropped = true;
            }
        }

        return dropped;
    }
}
