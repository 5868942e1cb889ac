/*
 * Activates the taxi chosen in PlayerPrefs and points the vehicle camera, minimap and compass at
 * it; the camera and map steps read activeTaxi, so Start selects it first.
 */
using EVP;
using UnityEngine;

public class TaxiManager : MonoBehaviour
{
    GameObject activeTaxi;

    public VehicleCameraController vehicleCameraController;

    public bl_MiniMap biMiniMap;
    public bl_MMCompass biMMCompass;

    void Start()
    {
        EnableSelectedTaxi(PlayerPrefs.GetInt("TaxiId", 0));
        SetCameraTarget(activeTaxi.transform);
        SetMapTarget();
    }

    void EnableSelectedTaxi(int _taxiId)
    {
        // TaxiId counts children from 1, so a stored 3 activates child index 2.
        activeTaxi = transform.GetChild(_taxiId - 1).gameObject;
        activeTaxi.SetActive(true);
    }

    void SetCameraTarget(Transform _transform)
    {
        vehicleCameraController.target = _transform;
    }

    void SetMapTarget()
    {
        biMiniMap.m_Target = activeTaxi;
        biMMCompass.Target = activeTaxi.transform;
    }
}
