/*
 * Counts down Interval seconds, and each time the count runs out it flips IsOn on every
 * AreaAffector found at Awake, then starts over.
 */
using UnityEngine;

namespace DefaultNamespace
{
    public class TimeSwitch : MonoBehaviour
    {
        [SerializeField] private float Interval;

        [HideInInspector]
        public float counter;
        private AreaAffector[] areas;
        void Awake()
        {
            areas = FindObjectsOfType<AreaAffector>();
        }
        // Start is called before the first frame update
        void Start()
        {
            counter = Interval;
        }

        // Update is called once per frame
        void Update()
        {
            counter -= Time.deltaTime;
            if (counter < 0)
            {
                // Resets to the full Interval, so any overshoot below zero is dropped.
                counter = Interval;
                Swap();
            }
        }

        void Swap()
        {
            foreach(var area in areas)
                area.IsOn = !area.IsOn;
        }
    }
}
