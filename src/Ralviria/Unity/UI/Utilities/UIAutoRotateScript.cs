using UnityEngine;

namespace Ralviria.Unity.UI.Utilities
{
    /// <summary>
    /// Script to add to an object to automatically rotate it.
    /// </summary>
    public class UIAutoRotateScript : MonoBehaviour
    {
        // Configuration
        private const float DEFAULT_ROTATION_PER_SECOND = -180.0f;

        // Inspector fields
        public Vector3 RotateSpeed = new Vector3(0.0f, 0.0f, DEFAULT_ROTATION_PER_SECOND);

        /// <summary>
        /// Update called once per frame.
        /// </summary>
        private void Update()
        {
            // RotateSpeed is in degrees per second on each axis. The default of -180 on z gives a
            // half turn per second. Because it scales with Time.deltaTime, it stops when
            // Time.timeScale is zero.
            transform.Rotate(RotateSpeed * Time.deltaTime);
        }

        /// <summary>
        /// Static method to add the rotation script to a game object.
        /// </summary>
        /// <param name="target">The target object to add the rotation to.</param>
        public static void Add(GameObject target)
        {
            // The check prevents a second component that would double the rotation speed.
            if (target.GetComponent<UIAutoRotateScript>() == null)
            {
                target.AddComponent<UIAutoRotateScript>();
            }
        }


        /// <summary>
        /// Static method to remove the rotate script from a game object.
        /// </summary>
        /// <param name="target">The target object to remove the auto-rotation from.</param>
        public static void Remove(GameObject target)
        {
            UIAutoRotateScript rotateScript = target.GetComponent<UIAutoRotateScript>();
            if (rotateScript != null)
            {
                Destroy(rotateScript);
            }
        }
    }
}
