// Stand-in for the vehicle physics asset's camera (EVP): it only holds what it follows.
using UnityEngine;

namespace EVP
{
    public class VehicleCameraController : MonoBehaviour
    {
        public Transform target;
    }
}
