// Stand-in for the waypoint asset's mover (SWS.splineMove): it drives its object straight ahead
// at a fixed speed, with no spline.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public float speed = 5f;
        private float holdFor;

        public bool paused
        {
            get { return holdFor > 0f; }
        }

        /// <summary>
        /// Holds the object for the given seconds; 0 holds it until Resume.
        /// </summary>
        public void Pause(float seconds)
        {
            holdFor = seconds > 0f ? seconds : float.PositiveInfinity;
        }

        public void Resume()
        {
            holdFor = 0f;
        }

        private void Update()
        {
            if (paused)
            {
                holdFor -= Time.deltaTime;
            }
            else
            {
                Vector3 from = transform.position;
                transform.position = new Vector3(from.x, from.y, from.z + speed * Time.deltaTime);
            }
        }
    }
}
