/*
 * Base for looping visual effects that are added as components to a UI object. A subclass passes
 * itself as T, so the static Add and Remove and the fluent setters return the concrete type. Each
 * Update takes the time since the component was enabled, modulo the animation duration plus the
 * wait duration. Inside the animation window it calls UpdateEffect; otherwise it calls
 * RestoreState and, when flagged, destroys the component. Subclasses snapshot the target in
 * StoreState and put it back in RestoreState.
 */
using UnityEngine;
using System;

namespace Com.Talletor.Idlemayor.UI.Common.Utilities
{
    public class UIEffectBaseScript<T> : MonoBehaviour where T : UIEffectBaseScript<T>
    {
        [SerializeField]
        private GameObject _Target;

        [SerializeField]
        private float _AnimationDuration = 0.5f;

        [SerializeField]
        private float _WaitDuration = 2.5f;
        
        private bool _RemoveOnCompleted;

        #region Public Properties

        public GameObject Target
        {
            get
            {
                return _Target;
            }
        }

        public float AnimationDuration
        {
            get
            {
                return _AnimationDuration;
            }
        }

        public float WaitDuration
        {
            get
            {
                return _WaitDuration;
            }
        }

        public bool RemoveOnCompleted
        {
            get
            {
                return _RemoveOnCompleted;
            }
        }

        #endregion
        
        #region Protected Properties

        protected DateTime _StartTime { get; private set; }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Returns the existing component if there is one, so repeated calls don't stack effects;
        /// only a newly added component gets SetTarget, which records the target's starting state.
        /// </summary>
        public static T Add(GameObject target)
        {
            T component = target.GetComponent<T>();

            if (component == null)
            {
                component = target.AddComponent<T>();
                component.SetTarget(target);
            }

            return component;
        }

        /// <summary>
        /// Restores the target before destroying the component, so an effect removed mid-animation
        /// leaves the object in its stored state.
        /// </summary>
        public static void Remove(GameObject target)
        {
            T component = target.GetComponent<T>();

            if (component != null)
            {
                component.RestoreState();
                GameObject.DestroyImmediate(component);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Snapshots the target's current state at once, so the stored baseline is whatever the
        /// target shows at the moment of this call.
        /// </summary>
        public T SetTarget(GameObject target)
        {
            _Target = target;
            StoreState();

            return (T)this;
        }

        public T SetToRemoveOnComplete()
        {
            _RemoveOnCompleted = true;

            return (T)this;
        }

        public T SetDuration(float animationDuration, float waitDuration)
        {
            _AnimationDuration = animationDuration;
            _WaitDuration = waitDuration;

            return (T)this;
        }

        #endregion

        #region Protected Methods

        protected virtual void StoreState()
        {
        }

        protected virtual void RestoreState()
        {
        }

        protected virtual void UpdateEffect(float elapsedSeconds)
        {
        }

        #endregion

        #region Private Methods

        private void OnEnable()
        {
            // Restarting the clock on enable makes a re-enabled effect begin again at the start of
            // its animation phase.
            _StartTime = DateTime.Now;
        }

        /// <summary>
        /// Covers components set up with a serialized target; for a component created by Add on an
        /// active object, the target is not yet set here, and SetTarget stores the state instead.
        /// </summary>
        private void Awake()
        {
            if (Target != null)
            {
                StoreState();
            }
        }

        private void Update()
        {
            TimeSpan duration = DateTime.Now - _StartTime;
            // With the defaults 0.5 and 2.5 the cycle lasts 3 seconds: at 4.2 seconds elapsed the
            // remainder is 1.2, which is past 0.5, so the target is restored and stays idle until
            // 6.0 seconds, when the remainder wraps back to 0.
            float durationSeconds = ((float)duration.TotalSeconds) % (_AnimationDuration + _WaitDuration);

            if (durationSeconds < _AnimationDuration)
            {
                UpdateEffect(durationSeconds);
            }
            else
            {
                // Runs on every frame of the wait phase, not just once; with RemoveOnCompleted
                // set, the component is destroyed on the first such frame, so it plays a single
                // animation window.
                RestoreState();

                if (RemoveOnCompleted)
                {
                    DestroyImmediate(this);
                }
            }
        }

        #endregion
    }
}
