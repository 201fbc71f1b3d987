/*
 * Rocks its target back and forth around the z axis, relative to the rotation captured in
 * StoreState. A triangle wave sweeps across the rotation range, centered on zero. A half sine over
 * the animation duration scales that wave, so the swing grows from no tilt and fades back to it.
 */
using UnityEngine;

namespace Com.Talletor.Idlemayor.UI.Common.Utilities
{
    public class UIWavingEffectScript : UIEffectBaseScript<UIWavingEffectScript>
    {
        [SerializeField]
        private float _RotationPerSecond = 500;

        [SerializeField]
        private float _RotationRange = 35;

        private Quaternion _InitialRotation;
        private float _CurrentRotation = 0;
        
        #region Public Methods

        public UIWavingEffectScript SetRotation(float rotationPerSecond, float rotationRange)
        {
            _RotationPerSecond = rotationPerSecond;
            _RotationRange = rotationRange;

            return this;
        }

        #endregion

        #region Protected Methods

        protected override void StoreState()
        {
            _InitialRotation = Target.transform.rotation;
            _CurrentRotation = 0;
        }

        protected override void RestoreState()
        {
            Target.transform.rotation = _InitialRotation;
            _CurrentRotation = 0;
        }

        protected override void UpdateEffect(float elapsedSeconds)
        {
            _CurrentRotation += _RotationPerSecond * Time.deltaTime;

            // Triangle wave: with a range of 35, an accumulated 50 degrees falls in range 1, which
            // is odd, so the remainder 15 is mirrored to 20 and then centered to 2.5; at 10
            // degrees (range 0) the result is -7.5.
            float usedRotation = _CurrentRotation % _RotationRange;
            int currentRange = (int)(_CurrentRotation / _RotationRange);
            bool revert = (currentRange % 2) == 1;

            if (revert)
            {
                usedRotation = _RotationRange - usedRotation;
            }
            usedRotation -= _RotationRange * 0.5f;
            
            float fullAnimationCycleRatio = elapsedSeconds / AnimationDuration;
            // elapsedSeconds stays below AnimationDuration, so the angle runs from 0 to 180 and
            // the sine rises to 1 at the midpoint, then falls back toward 0.
            float sineMappingAngle = (fullAnimationCycleRatio % 1) * 180;
            float sineRatio = Mathf.Sin(Mathf.Deg2Rad * sineMappingAngle);

            usedRotation *= sineRatio;

            // The tilt is applied on top of the stored rotation rather than replacing it, so the
            // target keeps its starting orientation.
            Target.transform.rotation = _InitialRotation * Quaternion.Euler(0, 0, usedRotation);
        }

        #endregion
    }
}
