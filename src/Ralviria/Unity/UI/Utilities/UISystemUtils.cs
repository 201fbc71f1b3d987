using UnityEngine;

using Ralviria.Unity.UI.Models.Api;
using Ralviria.Unity.UI.Constants;
using Ralviria.Unity.UI.Views;

namespace Ralviria.Unity.UI.Utilities
{
    /// <summary>
    /// Utility class that may be required when using the UI-system, but that doesn't require to be instantiated.
    /// The utility class is typically used by controllers that require UI access.
    /// </summary>
    public class UISystemUtils
    {
        // Dependency injection
        [Inject] IUIResourceModel _ResourceModel;
        [Inject] IUISceneObjectsModel _SceneModel;
        [Inject] IUISystemModel _SystemModel;

        /// <summary>
        /// Perform the removal of the top screen and update the internal list.
        /// </summary>
        /// <param name="transition">The removal transition to use.</param>
        public void RemoveTopScreen(ScreenRemoveTransitions transition)
        {
            // Views are read from the model's top instance, so they must be told before the model
            // drops it. Every UIScreenViewBase on the object is called, but only a primary one
            // animates and destroys the object.
            var screenView = _SystemModel.TopScreenInstance.GetComponents<UIScreenViewBase>();
            for (int c = 0; c < screenView.Length; c++)
            {
                screenView[c].RemoveScreen(transition);
            }

            // Hidden uses a different model call from the other removal transitions. Its view
            // still slides left and is destroyed on completion.
            if (transition == ScreenRemoveTransitions.Hidden)
            {
                _SystemModel.RemoveTopScreenInstance();
            }
            else
            {
                _SystemModel.RemoveTopScreen();
            }
        }

        /// <summary>
        /// Add the screen instance at the top of the list, perform the show animation and update the internals.
        /// </summary>
        /// <param name="screenPrefabName">The screen to be shown.</param>
        /// <param name="transition">The show transition to use.</param>
        public void AddScreenToTop(string screenPrefabName, ScreenShowTransition transition)
        {
            // The pre-show hook, if one is registered, runs before the prefab is instantiated. A
            // null result means no hook.
            _ResourceModel.GetScreenPreShow(screenPrefabName)?.Invoke();

            GameObject prefab = _ResourceModel.GetScreenPrefab(screenPrefabName);
            GameObject parent = _SceneModel.ScreenContainer;
            GameObject instance = GameObject.Instantiate(prefab, parent.transform);

            // The model must hold the new instance before the loop, which reads the views back
            // through TopScreenInstance.
            _SystemModel.AddScreenToTop(screenPrefabName, instance);

            var screenView = _SystemModel.TopScreenInstance.GetComponents<UIScreenViewBase>();
            for (int c = 0; c < screenView.Length; c++)
            {
                screenView[c].ShowScreen(transition);
            }
        }

        /// <summary>
        /// Update the navigation bar with the navigation bar specified by the new screen name.
        /// </summary>
        /// <param name="previousScreen">The previous screen name.</param>
        /// <param name="newScreen">The new screen name.</param>
        public void UpdateNavigation(string previousScreen, string newScreen)
        {
            // A null or empty navigation name means the new screen shows no bar.
            string newNavigation = _ResourceModel.GetScreenNavigationName(newScreen);

            // The old bar is kept when the new screen uses the same one. For example, "main" to
            // "main" does nothing, "main" to "" only destroys, and "main" to "tabs" destroys and
            // then creates.
            if (_SystemModel.NavigationName != null && _SystemModel.NavigationName != string.Empty && _SystemModel.NavigationName != newNavigation)
            {
                GameObject.Destroy(_SystemModel.NavigationInstance);
                _SystemModel.SetNavigation(string.Empty, null);
            }

            // Compares against the model's name after a possible reset to empty, so a bar is only
            // created when the current one is not already the right one.
            if (newNavigation != null && newNavigation != string.Empty && newNavigation != _SystemModel.NavigationName)
            {
                GameObject prefab = _ResourceModel.GetNavigationPrefab(newNavigation);
                GameObject parent = _SceneModel.NavigationContainer;
                GameObject instance = GameObject.Instantiate(prefab, parent.transform);

                _SystemModel.SetNavigation(newNavigation, instance);
            }
        }

        /// <summary>
        /// Create or replace the popup with the specified popup name.
        /// </summary>
        /// <param name="popupName">The popup name to create a popup instance for.</param>
        public void CreatePopup(string popupName)
        {
            // A popup that is already showing is destroyed first, so the new one replaces it.
            if (_SystemModel.ActivePopupInstance != null)
            {
                DestroyPopup();
            }
            GameObject prefab = _ResourceModel.GetPopupPrefab(popupName);
            GameObject parent = _SceneModel.PopupContainer;
            GameObject instance = GameObject.Instantiate(prefab, parent.transform);

            _SystemModel.SetActivePopup(popupName, instance);
        }

        /// <summary>
        /// Destroy the current popup instance, if any.
        /// </summary>
        public void DestroyPopup()
        {
            GameObject.Destroy(_SystemModel.ActivePopupInstance);
            // Clearing the model after Destroy leaves no name pointing at an instance that is
            // being destroyed.
            _SystemModel.SetActivePopup(string.Empty, null);
        }
    }
}
