/*
 * Gathers the UI prefabs and sound clips assigned in the Unity inspector into one UI resource
 * model, and pairs each with the string name that other code uses to request it. The model is
 * built on the first GetUIResourceModel call and then cached, so every later caller gets the same
 * instance and the inspector fields are read only at that first call. Views are grouped as one
 * screen, a set of popups and a set of overlays, and clips as UI sound effects, each group added
 * through its own Add method on the model.
 */
using UnityEngine;

using Ralviria.Unity.UI.Models.Api;
using Ralviria.Unity.UI.Models.Impl;
using Ralviria.Unity.UI.Models.VO;

namespace Com.Talletor.Idlemayor.Main.Resource.Utilities
{
    public class ResourceUtil : MonoBehaviour
    {
        /// <summary>
        /// Null until GetUIResourceModel first runs; after that it holds the one model that every
        /// caller receives.
        /// </summary>
        private UIResourceModel _UIResourceModel;

        /// <summary>
        /// Prefab references set in the inspector. They are passed into the model only when it is
        /// first built, so reassigning a field at run time afterwards does not change what the
        /// model holds.
        /// </summary>
        [Header("Screen Views")]
        [SerializeField]
        private GameObject _GameScreenView;

        [Header("Popup Views")]
        [SerializeField]
        private GameObject _SettingsPopupView;
        [SerializeField]
        private GameObject _OfflineEarningsPopupView;
        [SerializeField]
        private GameObject _LevelUpPopupView;
        [SerializeField]
        private GameObject _ProblemsPopupView;
        [SerializeField]
        private GameObject _DonationPopupView;
        [SerializeField]
        private GameObject _PurchaseRegionPopupView;
        [SerializeField]
        private GameObject _ConstructionPopupView;
        [SerializeField]
        private GameObject _NewBuildingPopupView;
        [SerializeField]
        private GameObject _UpgradeBuildingPopupView;
        [SerializeField]
        private GameObject _ResearchsPopupView;
        [SerializeField]
        private GameObject _ResearchDetailPopupView;

        [Header("Overlay Views")]
        [SerializeField]
        private GameObject _TutorialOverlayView;
        [SerializeField]
        private GameObject _ProblemCleaningOverlayView;
        [SerializeField]
        private GameObject _UIEffectOverlayView;

        /// <summary>
        /// Clips registered under the _SoundFX names below; the four building upgrade clips are
        /// separate entries, each with its own numbered name.
        /// </summary>
        [Header("Sound Effects")]
        [SerializeField]
        private AudioClip _UISelectSound;
        [SerializeField]
        private AudioClip _PopupCloseSound;
        [SerializeField]
        private AudioClip _NewBuildingSound;
        [SerializeField]
        private AudioClip _BuildingUpgrade1Sound;
        [SerializeField]
        private AudioClip _BuildingUpgrade2Sound;
        [SerializeField]
        private AudioClip _BuildingUpgrade3Sound;
        [SerializeField]
        private AudioClip _BuildingUpgrade4Sound;
        [SerializeField]
        private AudioClip _GoldRewardSound;
        [SerializeField]
        private AudioClip _RedeemMoneySound;

        /// <summary>
        /// Builds lazily: the null check means only the first call constructs and fills the model,
        /// so the field values at that moment are the ones registered.
        /// </summary>
        public IUIResourceModel GetUIResourceModel()
        {
            if( _UIResourceModel == null )
            {
                _UIResourceModel = new UIResourceModel();

                // The string names are the keys callers use to ask for a view or clip.
                // MainMediator, for instance, dispatches "Game_ScreenView",
                // "Tutorial_OverlayView", "OfflineEarnings_PopupView" and "Problems_PopupView", so
                // renaming one here needs the matching change, letter for letter, at each caller.
                _UIResourceModel.AddScreen( new ScreenResourceVO( "Game_ScreenView", string.Empty, _GameScreenView ) );

                _UIResourceModel.AddPopup( new PopupResourceVO( "Settings_PopupView", _SettingsPopupView ) );
                _UIResourceModel.AddPopup( new PopupResourceVO( "OfflineEarnings_PopupView", _OfflineEarningsPopupView ) );
                _UIResourceModel.AddPopup( new PopupResourceVO( "levelUp_PopupView", _LevelUpPopupView ) );
                _UIResourceModel.AddPopup( new PopupResourceVO( "Problems_PopupView", _ProblemsPopupView ) );
                _UIResourceModel.AddPopup( new PopupResourceVO( "Donation_PopupView", _DonationPopupView ) );
                _UIResourceModel.AddPopup( new PopupResourceVO( "PurchaseRegion_PopupView", _PurchaseRegionPopupView ) );
                _UIResourceModel.AddPopup( new PopupResourceVO( "Construction_PopupView", _ConstructionPopupView ) );
                _UIResourceModel.AddPopup( new PopupResourceVO( "NewBuilding_PopupView", _NewBuildingPopupView ) );
                _UIResourceModel.AddPopup( new PopupResourceVO( "UpgradeBuilding_PopupView", _UpgradeBuildingPopupView ) );
                _UIResourceModel.AddPopup( new PopupResourceVO( "Researchs_PopupView", _ResearchsPopupView ) );
                _UIResourceModel.AddPopup( new PopupResourceVO( "ResearchDetail_PopupView", _ResearchDetailPopupView ) );

                _UIResourceModel.AddOverlay( new OverlayResourceVO( "Tutorial_OverlayView", _TutorialOverlayView ) );
                _UIResourceModel.AddOverlay( new OverlayResourceVO( "ProblemCleaning_OverlayView", _ProblemCleaningOverlayView ) );
                _UIResourceModel.AddOverlay( new OverlayResourceVO( "UIeffect_OverlayView", _UIEffectOverlayView ) );

                _UIResourceModel.AddUISoundEffect( new UISoundEffectResourceVO( "UISelect_SoundFX", _UISelectSound ) );
                _UIResourceModel.AddUISoundEffect( new UISoundEffectResourceVO( "PopupClose_SoundFX", _PopupCloseSound ) );
                _UIResourceModel.AddUISoundEffect( new UISoundEffectResourceVO( "NewBuilding_SoundFX", _NewBuildingSound ) );
                _UIResourceModel.AddUISoundEffect( new UISoundEffectResourceVO( "BuildingUpgrade1_SoundFX", _BuildingUpgrade1Sound ) );
                _UIResourceModel.AddUISoundEffect( new UISoundEffectResourceVO( "BuildingUpgrade2_SoundFX", _BuildingUpgrade2Sound ) );
                _UIResourceModel.AddUISoundEffect( new UISoundEffectResourceVO( "BuildingUpgrade3_SoundFX", _BuildingUpgrade3Sound ) );
                _UIResourceModel.AddUISoundEffect( new UISoundEffectResourceVO( "BuildingUpgrade4_SoundFX", _BuildingUpgrade4Sound ) );
                _UIResourceModel.AddUISoundEffect( new UISoundEffectResourceVO( "GoldReward_SoundFX", _GoldRewardSound ) );
                _UIResourceModel.AddUISoundEffect( new UISoundEffectResourceVO( "RedeemMoney_SoundFX", _RedeemMoneySound ) );
            }

            return _UIResourceModel;
        }
    }
}
