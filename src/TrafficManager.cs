using System.Collections;

using UnityEngine;

/// <summary>
/// Releases the vehicles of each traffic set one at a time and spins every vehicle's children each
/// frame.
/// </summary>
public class TrafficManager : MonoBehaviour
{
    //User Defined Variables
    public Transform[] trafficSet;

    /// <summary>
    /// Executed before the first frame update.
    /// </summary>
    void Start()
    {
        for(int i = 0; i < trafficSet.Length; i++)
        {
            // One coroutine per set, so all sets start together while vehicles within a set are
            // staggered.
            StartCoroutine(EnableVehicle(i));
        }
    }

    /// <summary>
    /// Executed every frame.
    /// </summary>
    void Update()
    {
        RotateTires();
    }

    /// <summary>
    /// Start moving the vehicle in time sync.
    /// </summary>
    /// <returns>The vehicle.</returns>
    /// <param name="setId">Set identifier.</param>
    IEnumerator EnableVehicle(int setId)
    {
        // The wait comes before each vehicle, including the first, so vehicle i starts after 5 ×
        // (i + 1) seconds.
        for (int i = 0; i < trafficSet[setId].childCount; i++)
        {
            //Add delay b/w each vehicle
            yield return new WaitForSeconds(5f);

            //Move the vehicle
            trafficSet[setId].GetChild(i).GetComponent<SWS.splineMove>().enabled = true;
            trafficSet[setId].GetChild(i).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Simulate tires rotation for traffic cars and trucks.
    /// </summary>
    void RotateTires()
    {
        //Traffic set loop
        for(int i = 0; i < trafficSet.Length; i++)
        {
            //Traffic vehicle loop
            for(int j = 0; j < trafficSet[i].childCount; j++)
            {
                //Tires loop
                for (int k = 0; k < trafficSet[i].GetChild(j).childCount; k++)
                {
                    // Every direct child of a vehicle is treated as a tire and turned about its
                    // local x axis each frame.
                    trafficSet[i].GetChild(j).GetChild(k).Rotate(new Vector3(90 * Time.deltaTime, 0f, 0f));
                }
            }
        }
    }
}
