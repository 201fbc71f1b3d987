using System;
using UnityEngine;

namespace Ralviria.Unity.UI.Utilities
{
    /// <summary>
    /// Script to add to an object to "bounce" it in its parent container when UI is used.
    /// </summary>
    public class UIAutoBounceScript : MonoBehaviour
    {
        // Configuration
        private const float BOUNCE_DURATION_DEFAULT = 0.5f;
        private const float BOUNCE_HEIGHT_DEFAULT = 50f;

        // Members
        DateTime _StartTime;
        Vector3 _InitialLocation;

        // Inspector fields
        public float BounceDuration = BOUNCE_DURATION_DEFAULT;
        public float BounceHeight = BOUNCE_HEIGHT_DEFAULT;

        /// <summary>
        /// Initialize the script.
        /// </summary>
        private void Awake()
        {
            // Uses wall-clock time, not Time.time, so the bounce keeps running while
            // Time.timeScale is zero.
            _StartTime = DateTime.Now;
            // The bounce is an offset from the local position captured here. If a layout moves the
            // object after Awake, it snaps back to this position.
            _InitialLocation = transform.localPosition;
        }

        /// <summary>
        /// Update called once per frame.
        /// </summary>
        private void Update()
        {
            float elapsed = (float)DateTime.Now.Subtract(_StartTime).TotalSeconds;
            // One full sine cycle per BounceDuration, moving above and below the start point. With
            // 0.5 s and 50, the object is at +50 at 0.125 s, back at 0 at 0.25 s and at -50 at
            // 0.375 s. BounceDuration must not be zero.
            transform.localPosition = _InitialLocation + new Vector3(0f, Mathf.Sin(elapsed / BounceDuration * 360.0f * Mathf.Deg2Rad) * BounceHeight, 0f); 
        }

        /// <summary>
        /// Static method to add the bounce script to a game object.
        /// </summary>
        /// <param name="target">The target object to add the auto-bounce to.</param>
        public static void Add(GameObject target)
        {
            // Adding only when absent keeps a single instance, so repeated calls never stack
            // offsets.
            if (target.GetComponent<UIAutoBounceScript>() == null)
            {
                target.AddComponent<UIAutoBounceScript>();
            }
        }

        /// <summary>
        /// Static method to remove the bounce script from a game object.
        /// </summary>
        /// <param name="target">The target object to remove the auto-bounce from.</param>
        public static void Remove(GameObject target)
        {
            UIAutoBounceScript bounceScript = target.GetComponent<UIAutoBounceScript>();
            if (bounceScript != null)
            {
                // Destroy is deferred to the end of the frame, so the component still runs this
                // frame.
                Destroy(bounceScript);
            }
        }
    }
}
