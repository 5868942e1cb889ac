// Stand-in for Unity's UI and navigation modules (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.AI): plain holders of what a screen shows, and an agent that walks straight.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToList())
            {
                Player.Run(() => call());
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = string.Empty;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
        public float fillAmount = 1f;
    }

    public class Button : Component
    {
        public readonly UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// Walks its object straight to the destination at a fixed speed; there is no navigation mesh.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        private Vector3 destination;
        private float remaining = float.PositiveInfinity;
        private bool pending;

        /// <summary>
        /// What is left of the walk: 0 while the path is pending, as in Unity, then down to the
        /// stopping distance on arrival; infinite before a destination is set.
        /// </summary>
        public float remainingDistance
        {
            get { return pending ? 0f : remaining; }
        }

        /// <summary>
        /// A path asked for is computed on the agent's next frame.
        /// </summary>
        public bool pathPending
        {
            get { return pending; }
        }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            remaining = Distance();
            pending = true;
            return true;
        }

        private void Update()
        {
            if (float.IsInfinity(remaining))
            {
                return;
            }

            pending = false;
            remaining = Distance();
            float step = Math.Max(0f, Math.Min(speed * Time.deltaTime, remaining - stoppingDistance));
            if (step >= remaining)
            {
                transform.position = destination;
                remaining = 0f;
            }
            else
            {
                Vector3 from = transform.position;
                float part = step / remaining;
                transform.position = new Vector3(from.x + (destination.x - from.x) * part, from.y + (destination.y - from.y) * part, from.z + (destination.z - from.z) * part);
                remaining -= step;
            }
        }

        private float Distance()
        {
            Vector3 from = transform.position;
            return (float)Math.Sqrt(Math.Pow(destination.x - from.x, 2) + Math.Pow(destination.y - from.y, 2) + Math.Pow(destination.z - from.z, 2));
        }
    }
}
