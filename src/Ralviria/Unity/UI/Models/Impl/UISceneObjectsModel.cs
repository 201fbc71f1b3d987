/*
 * Holds references to the UI scene objects, assigned in the inspector, and exposes them read-only
 * through IUISceneObjectsModel. The commands reach the progress and popup blockers, the pointer
 * input blocker and the overlay container through it. A field left unassigned stays at its default
 * of null.
 */
using Ralviria.Unity.UI.Models.Api;
using Ralviria.Unity.UI.Views;
using UnityEngine;

namespace Ralviria.Unity.UI.Models.Impl
{
    public class UISceneObjectsModel : MonoBehaviour, IUISceneObjectsModel
    {
        [SerializeField]
        private RectTransform _UIContainer = default(RectTransform);
        [SerializeField]
        private GameObject _ScreenContainer = default(GameObject);
        [SerializeField]
        private GameObject _NavigationContainer = default(GameObject);
        [SerializeField]
        private UIBlocker _PopupBlocker = default(UIBlocker);
        [SerializeField]
        private GameObject _PopupContainer = default(GameObject);
        /// <summary>
        /// A plain GameObject switched with SetActive, unlike the two UIBlocker fields, which are
        /// used through Show and Hide.
        /// </summary>
        [SerializeField]
        private GameObject _PointerInputBlocker = default(GameObject);
        [SerializeField]
        private UIBlocker _ProgressBlocker = default(UIBlocker);
        [SerializeField]
        private GameObject _OverlayContainer = default(GameObject);

        public RectTransform UIContainer => _UIContainer;
        public GameObject ScreenContainer => _ScreenContainer;
        public GameObject NavigationContainer => _NavigationContainer;
        public UIBlocker PopupBlocker => _PopupBlocker;
        public GameObject PopupContainer => _PopupContainer;
        public GameObject PointerInputBlocker => _PointerInputBlocker;
        public UIBlocker ProgressBlocker => _ProgressBlocker;
        public GameObject OverlayContainer => _OverlayContainer;
    }
}
