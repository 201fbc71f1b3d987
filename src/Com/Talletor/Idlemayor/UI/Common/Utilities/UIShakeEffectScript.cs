/*
 * Shakes its target sideways along a sine wave by changing only its local x position and leaving y
 * and z alone. StoreState remembers the starting x, and RestoreState puts it back.
 */
using UnityEngine;

namespace Com.Talletor.Idlemayor.UI.Common.Utilities
{
    public class UIShakeEffectScript : UIEffectBaseScript<UIShakeEffectScript>
    {
        [SerializeField]
        private float _CyclePerSecond = 10;

        [SerializeField]
        private float _Movement = 10;

        private float _InitialX;
        private float _CurrentRotation = 0;

        #region Public Methods

        public UIShakeEffectScript SetMovement(float movement)
        {
            _Movement = movement;

            return this;
        }

        #endregion

        #region Protected Methods

        protected override void StoreState()
        {
            _InitialX = Target.transform.localPosition.x;
            _CurrentRotation = 0;
        }

        protected override void RestoreState()
        {
            // Only x is reset, so any y or z changes made elsewhere during the shake are kept.
            Target.transform.localPosition = new Vector3(_InitialX, Target.transform.localPosition.y, Target.transform.localPosition.z);
            _CurrentRotation = 0;
        }

        protected override void UpdateEffect(float elapsedSeconds)
        {
            // The phase advances with frame time rather than elapsedSeconds, so the wave keeps its
            // own running phase; at 10 cycles per second, a 0.016-second frame adds 57.6 degrees.
            _CurrentRotation += _CyclePerSecond * Time.deltaTime * 360;
            // Maps sine output from -1..1 to -m..m, so the object shakes around its start
            // position.
            float movement = Mathf.Sin(Mathf.Deg2Rad * _CurrentRotation) * _Movement;
            
            Target.transform.localPosition = new Vector3(_InitialX + movement, Target.transform.localPosition.y, Target.transform.localPosition.z);
        }

        #endregion
    }
}
