/*
 * View of the construction popup. Initialize binds the localized title, the close button and a
 * horizontal list whose selection callback passes the item's id on as BuildingTypes. The two add
 * methods create a ConstructionItem from one prefab under the list content, and
 * GetListWorldPosition gives the tutorial a point on the first entry.
 */
using Ralviria.Unity.UI.Views;
using Com.Talletor.Idlemayor.UI.Building.Elements;
using Com.Talletor.Idlemayor.UI.Common.Elements;
using UnityEngine;
using UnityEngine.UI;
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.UI.Common.Utilities;

namespace Com.Talletor.Idlemayor.UI.Building.Views
{
    public class ConstructionPopupView : UIPopupViewBase
    {
        #region Prefab References
        [SerializeField]
        private Text _Title;
        [SerializeField]
        private Button _CloseButton;

        [SerializeField]
        private GameObject _ListInstance;
        [SerializeField]
        private GameObject _ListItemPrefab;
        #endregion

        #region Private fields
        private UIBasicList _List;
        #endregion

        #region Public
        public void Initialize(UnityEngine.Events.UnityAction onCloseButtonClickListener, UnityEngine.Events.UnityAction<BuildingTypes> onConstructionItemSelectedListener)
        {
            #region Common
            _ViewLocalizedItem.AddStaticLabel(_Title, "game_construction_popup_title");
            _CloseButton.onClick.AddListener(onCloseButtonClickListener);
            #endregion

            _List = InitElement<UIBasicList>(_ListInstance);
            _List.SetupAsHorizontal((value) =>
            {
                // The list passes the item's long id, and Setup stored it as (long)building, so
                // this cast restores the building type.
                onConstructionItemSelectedListener((BuildingTypes)value);
            });
        }

        public void Uninitialize()
        {
        }

        public void AddItem(BuildingTypes building, GameObject thumbnailPrefab, string cost, bool isLatestUnlock)
        {
            ConstructionItem item = CreateElement<ConstructionItem>(_ListItemPrefab, _List.Content.transform);
            item.Setup((long)building, thumbnailPrefab, cost, isLatestUnlock);
            _List.AddItem(item);
        }
        public void AddLockedItem(BuildingTypes building, GameObject thumbnailPrefab, int unlockLevel)
        {
            // The item joins the list before SetupAsLocked, so its listener reset runs after the
            // list has set up the item.
            ConstructionItem item = CreateElement<ConstructionItem>(_ListItemPrefab, _List.Content.transform);
            _List.AddItem(item);

            item.SetupAsLocked(thumbnailPrefab, unlockLevel);
        }

        public Vector3 GetListWorldPosition()
        {
            // Entry 0 is the first item added, which is the first qualifying building in the
            // mediator's loop; TransformPoint maps its rect centre from local space to world
            // space.
            RectTransform itemRectTransform = (RectTransform)_List.GetItem(0).transform;
            return itemRectTransform.TransformPoint(itemRectTransform.rect.center);
        }
        #endregion
    }
}
