/*
 * Plays a short one-time shake on a UI object to show that it can't be used: any shake already on
 * objectToAdd is removed first, then a fresh one moves objectToAnimate by 2 units for 0.25
 * seconds.
 */
using UnityEngine;

namespace Com.Talletor.Idlemayor.UI.Common.Utilities
{
    public static class UIEffectsUtil
    {
        public static void AddNotUsable(GameObject objectToAdd, GameObject objectToAnimate = null)
        {
            if (objectToAnimate == null)
            {
                objectToAnimate = objectToAdd;
            }

            UIEffectBaseScript<UIShakeEffectScript>.Remove(objectToAdd);
            UIEffectBaseScript<UIShakeEffectScript>.Add(objectToAdd).SetTarget(objectToAnimate).SetToRemoveOnComplete().SetMovement(2).SetDuration(0.25f, 1.0f);
        }
    }
}
