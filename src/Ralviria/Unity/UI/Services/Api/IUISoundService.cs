/*
 * Plays named UI sound effects, optionally on a target GameObject, and reports an effect's length
 * as a float.
 */
using UnityEngine;

namespace Ralviria.Unity.UI.Services.Api
{
    public interface IUISoundService
    {
        void PlayEffect(string name);
        void PlayEffectOnObject(string name, GameObject target);
        float GetEffectLength(string name);
    }
}
