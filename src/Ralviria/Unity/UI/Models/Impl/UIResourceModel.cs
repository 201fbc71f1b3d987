/*
 * Registry of UI assets by name: screen prefabs with their navigation name and preShow callback,
 * navigation, popup and overlay prefabs, and sound clips. Each kind has its own dictionary keyed
 * by the value object's Name, filled through the Add methods and read through the Get methods. Add
 * uses Dictionary.Add, so a repeated name throws ArgumentException. Lookups use the indexer, so an
 * unknown name throws KeyNotFoundException and a null name throws ArgumentNullException.
 */
using Ralviria.Unity.UI.Models.Api;
using Ralviria.Unity.UI.Models.VO;
using System.Collections.Generic;
using UnityEngine;

namespace Ralviria.Unity.UI.Models.Impl
{
    public class UIResourceModel : IUIResourceModel
    {
        private Dictionary<string, ScreenResourceVO> _ScreenResources;
        private Dictionary<string, NavigationResourceVO> _NavigationResources;
        private Dictionary<string, PopupResourceVO> _PopupResources;
        private Dictionary<string, OverlayResourceVO> _OverlayResources;
        private Dictionary<string, UISoundEffectResourceVO> _UISoundEffectResources;

        public UIResourceModel()
        {
            _ScreenResources = new Dictionary<string, ScreenResourceVO>();
            _NavigationResources = new Dictionary<string, NavigationResourceVO>();
            _PopupResources = new Dictionary<string, PopupResourceVO>();
            _OverlayResources = new Dictionary<string, OverlayResourceVO>();
            _UISoundEffectResources = new Dictionary<string, UISoundEffectResourceVO>();
        }

        public void AddScreen(ScreenResourceVO screen)
        {
            _ScreenResources.Add(screen.Name, screen);
        }

        /// <summary>
        /// Changes the stored ScreenResourceVO in place, so later GetScreenPreShow calls return the
        /// new callback; the screen must already be added.
        /// </summary>
        public void SetScreenPreShow(string screenName, System.Action preShow)
        {
            _ScreenResources[screenName].SetPreShow(preShow);
        }

        /// <summary>
        /// Returns the navigation name the screen was registered with, which GetNavigationPrefab
        /// takes as its key.
        /// </summary>
        public string GetScreenNavigationName(string screenName)
        {
            return _ScreenResources[screenName].NavigationName;
        }

        public GameObject GetScreenPrefab(string screenName)
        {
            return _ScreenResources[screenName].Prefab;
        }

        public System.Action GetScreenPreShow(string screenName)
        {
            return _ScreenResources[screenName].PreShow;
        }

        public void AddNavigation(NavigationResourceVO navigation)
        {
            _NavigationResources.Add(navigation.Name, navigation);
        }

        public GameObject GetNavigationPrefab(string navigationName)
        {
            return _NavigationResources[navigationName].Prefab;
        }

        public void AddPopup(PopupResourceVO popup)
        {
            _PopupResources.Add(popup.Name, popup);
        }

        public GameObject GetPopupPrefab(string popupName)
        {
            return _PopupResources[popupName].Prefab;
        }

        public void AddOverlay(OverlayResourceVO overlay)
        {
            _OverlayResources.Add(overlay.Name, overlay);
        }

        public GameObject GetOverlayPrefab(string overlayName)
        {
            return _OverlayResources[overlayName].Prefab;
        }

        public void AddUISoundEffect(UISoundEffectResourceVO soundEffect)
        {
            _UISoundEffectResources.Add(soundEffect.Name, soundEffect);
        }

        /// <summary>
        /// Returns the clip only; the caller, such as UISoundService, decides whether it plays.
        /// </summary>
        public AudioClip GetUISoundEffect(string effectName)
        {
            return _UISoundEffectResources[effectName].Clip;
        }
    }
}
