/*
 * Builds the region purchase popup and gates its purchase button on an affordability flag.
 * Initialize registers fixed localized texts, wires the close and purchase listeners, and records
 * the purchase button's current sprite and label colors as the enabled look. Setup then writes the
 * region name, counts and cost, stores the flag and switches between that enabled look and the
 * serialized disabled sprite and colors. The purchase listener checks the stored flag at click
 * time, so only Setup changes whether a click reaches the caller.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Ralviria.Unity.UI.Views;
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.UI.Common.Utilities;

namespace Com.Talletor.Idlemayor.UI.Region.Views 
{
	#region View
	
	public class PurchaseRegionPopupView : UIPopupViewBase 
	{
		#region Variables

		/// <summary>
		/// Captured from the scene in Initialize rather than serialized, so it holds whatever
		/// sprite the button showed at that moment.
		/// </summary>
		private Sprite _PurchaseButtonEnabled;

        private Color _PurchaseButtonLabelEnableColor;

        private Color _PurchaseCostLabelEnableColor;

		/// <summary>
		/// Set by Setup and read by the purchase button listener on each click; it stays false
		/// until Setup runs.
		/// </summary>
		private bool _IsAffordable;

        #endregion
        #region Inspector Variables

        [SerializeField]
		private Button _CloseButton;
        
        [SerializeField]
        private Text _PreRegionNameLabel;
        
        [SerializeField]
		private Text _RegionNameLabel;
        
        [SerializeField]
        private Text _CapacityTitleLabel;
        
        [SerializeField]
        private Text _HouseTitleLabel;
        
        [SerializeField]
        private Text _HouseCountLabel;
        
        [SerializeField]
        private Text _ServicesTitleLabel;
        
        [SerializeField]
        private Text _ServicesCountLabel;

        [SerializeField]
        private Button _PurchaseButton;

        [SerializeField]
        private Image _PurchaseButtonBackground;

        [SerializeField]
        private Sprite _PurchaseButtonDisabled;

        [SerializeField]
        private Text _PurchaseButtonLabel;

        [SerializeField]
        private Color _PurchaseButtonLabelDisableColor;
        
        [SerializeField]
		private Text _PurchaseCostLabel;

        [SerializeField]
		private Color _PurchaseCostLabelDisableColor;

        #endregion

        #region Methods

        public void Initialize(UnityAction onCloseButtonClick, UnityAction onPurchaseButtonClick)
		{
            
            // Localized
			_ViewLocalizedItem.AddStaticLabel(_PreRegionNameLabel, "unlockregionpopup_prename_label");
			_ViewLocalizedItem.AddStaticLabel(_CapacityTitleLabel, "unlockregionpopup_capacity_title");
			_ViewLocalizedItem.AddStaticLabel(_HouseTitleLabel, "unlockregionpopup_houses_title");
			_ViewLocalizedItem.AddStaticLabel(_ServicesTitleLabel, "unlockregionpopup_services_title");
			_ViewLocalizedItem.AddStaticLabel(_PurchaseButtonLabel, "unlockregionpopup_button_label");
			
			// Close Button
			_CloseButton.onClick.AddListener(onCloseButtonClick);

            // Wrapping the caller's action lets an unaffordable click play the not-usable effect
            // on the button instead of purchasing.
            _PurchaseButton.onClick.AddListener(
                () =>
                {
                    if(_IsAffordable)
                    {
                        onPurchaseButtonClick();
                    }
                    else
                    {
                        UIEffectsUtil.AddNotUsable(_PurchaseButton.gameObject);
                    }
                }
            );

            // These captures must happen before any Setup call with isAffordable false. Otherwise
            // the disabled sprite and colors would be recorded as the enabled ones.
            _PurchaseButtonEnabled = _PurchaseButtonBackground.sprite;

            _PurchaseButtonLabelEnableColor = _PurchaseButtonLabel.color;

            _PurchaseCostLabelEnableColor = _PurchaseCostLabel.color;
		}
		
		public void Uninitialize()
		{
			
		}

        public void Setup(string regionName, int houseCount, int serviceCount, string cost, bool isAffordable)
        {
            _RegionNameLabel.text = regionName;

            _HouseCountLabel.text = houseCount.ToString();

            _ServicesCountLabel.text = serviceCount.ToString();

             _PurchaseCostLabel.text = cost;

            _IsAffordable = isAffordable;

            // Both branches set all three properties, so repeated Setup calls can switch between
            // the two looks in either direction.
            if (_IsAffordable)
            {
                _PurchaseButtonBackground.sprite = _PurchaseButtonEnabled;
                _PurchaseButtonLabel.color = _PurchaseButtonLabelEnableColor;
                _PurchaseCostLabel.color = _PurchaseCostLabelEnableColor;
            }
            else
            {
                _PurchaseButtonBackground.sprite = _PurchaseButtonDisabled;
                _PurchaseButtonLabel.color = _PurchaseButtonLabelDisableColor;
                _PurchaseCostLabel.color = _PurchaseCostLabelDisableColor;
            }

        }

		public Vector3 GetPopupWorldPosition()
		{
			// The cast needs the view to sit on a RectTransform. The rect center is in local
			// space, and TransformPoint turns it into a world position.
			RectTransform myRectTransform = transform as RectTransform;
			return transform.TransformPoint(myRectTransform.rect.center);
		}
		
		#endregion
	}
	
	#endregion
}
