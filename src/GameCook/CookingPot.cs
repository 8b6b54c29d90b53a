using System;
using UnityEngine;

namespace GameCook
{
    /// <summary>
    /// A pot to cook in. A lit fire near it (GameFire) heats it up to maxTemperature, otherwise it cools
    /// down; each cook spends temperature. The player entering or leaving its trigger is announced.
    /// </summary>
    public class CookingPot : MonoBehaviour, IWarmable
    {
        public static event Action<CookingPot> onCookingTriggerEnter;
        public static event Action<CookingPot> onCookingTriggerExit;

        public float temperature;
        [SerializeField] private float maxTemperature = 100;
        /// <summary>Degrees gained per second while warmed, and lost while not.</summary>
        [SerializeField] private float heatSpeed = 2;
        private bool warmed;

        public static void OnCookingTriggerEnter(CookingPot pot)
        {
            if (onCookingTriggerEnter != null)
                onCookingTriggerEnter(pot);
        }

        public void Warm(bool state)
        {
            warmed = state;
        }

        public float GetTemperatureFill()
        {
            return temperature / maxTemperature;
        }

        void Update()
        {
            temperature = Mathf.Clamp(temperature + (warmed ? heatSpeed : -heatSpeed) * Time.deltaTime, 0, maxTemperature);
        }

        void OnTriggerEnter(Collider other)
        {
            if (other.GetComponent<PlayerStats>())
                OnCookingTriggerEnter(this);
        }

        void OnTriggerExit(Collider other)
        {
            if (other.GetComponent<PlayerStats>() && onCookingTriggerExit != null)
                onCookingTriggerExit(this);
        }
    }
}
