/*
 * Plays UI sound effects looked up by name in the resource model, but only while the settings
 * model has effects enabled. PlayEffect uses the AudioSource given to the constructor. The
 * resource and settings models arrive by injection, so both fields are null until injection has
 * run.
 */
using Ralviria.Unity.UI.Models.Api;
using Ralviria.Unity.UI.Services.Api;
using UnityEngine;

namespace Ralviria.Unity.UI.Services.Impl
{
    public class UISoundService : IUISoundService
    {
        [Inject]
        private IUIResourceModel _ResourceModel;
        [Inject]
        private IUISettingsModel _SettingsModel;

        private AudioSource _Player;

        public UISoundService(AudioSource player)
        {
            _Player = player;
        }

        public void PlayEffect(string name)
        {
            if (_SettingsModel.UISoundEffectsEnabled)
            {
                // PlayOneShot lets several effects overlap on the one shared source.
                _Player.PlayOneShot(_ResourceModel.GetUISoundEffect(name));
            }
        }

        /// <summary>
        /// Plays only while effects are enabled, as PlayEffect does. If the target has no
        /// AudioSource, one is added and kept.
        /// </summary>
        public void PlayEffectOnObject(string name, GameObject target)
        {
            if (_SettingsModel.UISoundEffectsEnabled)
            {
                var audioSource = target.GetComponent<AudioSource>();
                if (audioSource == null)
                {
                    audioSource = target.AddComponent<AudioSource>();
                }
                audioSource.PlayOneShot(_ResourceModel.GetUISoundEffect(name));
            }
        }

        public float GetEffectLength(string name)
        {
            // Returns the clip length in seconds, whatever the enabled setting.
            return _ResourceModel.GetUISoundEffect(name).length;
        }
    }
}
