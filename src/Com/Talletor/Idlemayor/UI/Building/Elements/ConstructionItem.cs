/*
 * List entry of the construction popup, set up either as a buildable building with its cost and an
 * optional latest-unlock badge, or as a locked one with a dimmed thumbnail, a locked background
 * and the level that unlocks it. Both setups instantiate the thumbnail prefab into the container
 * and switch the same set of indicators.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Com.Talletor.Idlemayor.UI.Common.Elements;
using Com.Talletor.Idlemayor.UI.Common.Utilities;
using DG.Tweening;

namespace Com.Talletor.Idlemayor.UI.Building.Elements
{
    public class ConstructionItem : UIBasicListItem
    {
        #region Prefab References
        [SerializeField]
        private GameObject _ThumbnailContainer;

        [SerializeField]
        private Text _CostLabel;

        [SerializeField]
        private Image _Background;

        [SerializeField]
        private Sprite _LockedBackground;

        [SerializeField]
        private GameObject _LockedIcon;

        [SerializeField]
        private GameObject _LatestUnlockIcon;

        [SerializeField]
        private GameObject _LevelContainer;

        [SerializeField]
        private Text _LevelLabel;
        #endregion;
        private GameObject _Thumbnail;

        #region Public 
        public void Setup(long id, GameObject thumbnailPrefab, string cost, bool isLatestUnlock)
        {
            // The list reports this id on click, and the view casts it back to BuildingTypes.
            ItemId = id;
            _Thumbnail = GameObject.Instantiate(thumbnailPrefab, _ThumbnailContainer.transform);
            _CostLabel.gameObject.SetActive(true);
            _CostLabel.text = cost;
            _LockedIcon.SetActive(false);
            _LevelContainer.SetActive(false);
            _LatestUnlockIcon.SetActive(isLatestUnlock);
        }

        public void SetupAsLocked(GameObject thumbnailPrefab, int unlockLevel)
        {
            // The view adds the item to its list before this call, so clearing the listeners here
            // drops any click listener added before it, and a locked item only shows the
            // not-usable effect.
            ItemButton.onClick.RemoveAllListeners();
            ItemButton.onClick.AddListener(() =>
            {
                UIEffectsUtil.AddNotUsable(gameObject);
            });

            _Thumbnail = GameObject.Instantiate(thumbnailPrefab, _ThumbnailContainer.transform);
            // The thumbnail prefab must carry BuildingThumbnailScript; 0.5 halves its opacity.
            _Thumbnail.GetComponent<BuildingThumbnailScript>().SetAlpha(0.5f);
            _CostLabel.gameObject.SetActive(false);
            _Background.sprite = _LockedBackground;
            _LockedIcon.SetActive(true);
            _LevelContainer.SetActive(true);
            _LatestUnlockIcon.SetActive(false);
            _LevelLabel.text = unlockLevel.ToString();
        }
        #endregion
    }
}
