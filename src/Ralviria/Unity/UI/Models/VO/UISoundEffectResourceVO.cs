/*
 * Pairs a sound effect name with its clip, which UIResourceModel looks up by name.
 */
using UnityEngine;

namespace Ralviria.Unity.UI.Models.VO
{
    public class UISoundEffectResourceVO
    {
        public readonly string Name;
        public readonly AudioClip Clip;

        public UISoundEffectResourceVO(string name, AudioClip clip)
        {
            Name = name;
            Clip = clip;
        }
    }
}
