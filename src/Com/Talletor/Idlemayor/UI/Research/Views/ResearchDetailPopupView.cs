/*
 * Shows one research in detail: a bar, effect texts, an icon, a gold price and a research button
 * whose look depends on affordability. Initialize registers the button text, wires the close and
 * research listeners, and records the button's current sprite and label color as the enabled look.
 * Setup fills everything once, LevelUpgraded refreshes the bar, total effect, price and
 * affordability after a level-up, and LevelMaxed swaps the button for the maxed icon.
 * SetAffordable is the only place the stored affordability flag and the button colors change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Ralviria.Unity.UI.Views;
using Com.Talletor.Idlemayor.UI.Common.Utilities;

namespace Com.Talletor.Idlemayor.UI.Research.Views 
{
	#region View
	
	public class ResearchDetailPopupView : UIPopupViewBase
	{
		#region Variables

		/// <summary>
		/// Captured in Initialize from the background image rather than serialized.
		/// </summary>
		private Sprite _ResearchButtonBackgroundEnabled;

        private Color _ResearchButtonLabelEnabledColor;
		
		/// <summary>
		/// Read by the research button listener at click time; an unaffordable click plays the
		/// not-usable effect instead of calling back.
		/// </summary>
		private bool _IsAffordable;

        #endregion

        #region Inspector Variables

        [SerializeField]
		private Button _CloseButton;
        
        [SerializeField]
		private Text _NameLabel;

        [SerializeField]
        private Text _EffectDetailLabel;
        
        [SerializeField]
        private Text _EffectValueLabel;

        [SerializeField]
        private float _ProgressBarMinSize;
        
        [SerializeField]
        private float _ProgressBarMaxSize;
        
        [SerializeField]
        private Image _ProgressBarFill;

        [SerializeField]
        private Text _TotalEffectLabel;
        
        [SerializeField]
        private GameObject _IconContainer;
        
        [SerializeField]
        private Button _ResearchButton;
        
        [SerializeField]
        private Image _ResearchButtonBackground;
        
        [SerializeField]
        private Sprite _ResearchButtonBackgroundDisabled;

        [SerializeField]
        private Color _ResearchButtonLabelDisabledColor;
        
        [SerializeField]
        private Text _ResearchButtonLabel;
        
        [SerializeField]
        private Text _ResearchButtonGoldPriceLabel;
        
        [SerializeField]
        private GameObject _MaxedIcon;
		
		#endregion
		
		#region Methods
		
		public void Initialize(UnityAction onCloseButtonClick, UnityAction onResearchButtonClick)
		{	
            // Localized
            _ViewLocalizedItem.AddStaticLabel(_ResearchButtonLabel, "researchdetailpopup_researchbutton");

            // Close Button
            _CloseButton.onClick.AddListener(onCloseButtonClick);

            // Research Button
            _ResearchButton.onClick.AddListener(
                 ()=>
                 {
                     if(_IsAffordable)
                     {
                         onResearchButtonClick();
                     }
                     else
                     {
                         UIEffectsUtil.AddNotUsable(_ResearchButton.gameObject);
                     }
                 }
                 );

            // Capturing here, before the first SetAffordable, keeps the enabled sprite and color
            // from being overwritten by the disabled ones.
            _ResearchButtonBackgroundEnabled = _ResearchButtonBackground.sprite;

            _ResearchButtonLabelEnabledColor = _ResearchButtonLabel.color;
		}
		
		public void Uninitialize()
		{
			
		}

        public void Setup(
            string name, 
            string effectDetail, 
            string effectValue, 
            float progress, 
            string totalEffect, 
            GameObject iconPrefab, 
            string goldPrice,
            bool isAffordable)
        {
            _NameLabel.text = name;
            _EffectDetailLabel.text = effectDetail;
            _EffectValueLabel.text = effectValue;

            LayoutRebuilder.ForceRebuildLayoutImmediate(_EffectDetailLabel.rectTransform);
            LayoutRebuilder.ForceRebuildLayoutImmediate(_EffectValueLabel.rectTransform);
			
			// This is the same interpolation LevelUpgraded uses: min 20, max 220 and progress 0.4
			// give 20 + 200 times 0.4 = 100.
			var size = _ProgressBarMinSize + (_ProgressBarMaxSize - _ProgressBarMinSize) * progress;
            _ProgressBarFill.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, size);

            _TotalEffectLabel.text = totalEffect;
			
			// The icon becomes a child of the container, then takes the container's own sibling
			// index and local scale.
			var icon = Object.Instantiate(iconPrefab, _IconContainer.transform);
			icon.transform.SetSiblingIndex(_IconContainer.transform.GetSiblingIndex());
			icon.transform.localScale = _IconContainer.transform.localScale;
            
            SetAffordable(isAffordable);
            _ResearchButtonGoldPriceLabel.text = goldPrice;
			
            // The maxed icon is hidden here, so a mediator that calls LevelMaxed must do so after
            // Setup.
            _MaxedIcon.gameObject.SetActive(false);
		}

		public void LevelUpgraded(float progress, string totalEffect, string goldPrice, bool isAffordable)
		{
			var size = _ProgressBarMinSize + (_ProgressBarMaxSize - _ProgressBarMinSize) * progress;
			_ProgressBarFill.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, size);
			_TotalEffectLabel.text = totalEffect;
            SetAffordable(isAffordable);
            _ResearchButtonGoldPriceLabel.text = goldPrice;
		}

		public void LevelMaxed()
		{
			// Hiding the button also stops further research clicks. Neither LevelUpgraded nor
			// SetAffordable shows it again.
			_ResearchButton.gameObject.SetActive(false);
			_MaxedIcon.gameObject.SetActive(true);
		}
		
		public void SetAffordable(bool isAffordable)
		{
			_IsAffordable = isAffordable;
			
			if(isAffordable)
			{
				_ResearchButtonBackground.sprite = _ResearchButtonBackgroundEnabled;
				_ResearchButtonLabel.color = _ResearchButtonLabelEnabledColor;
				// The gold price label shares the button label's enabled and disabled colors
				// rather than having its own.
				_ResearchButtonGoldPriceLabel.color = _ResearchButtonLabelEnabledColor;
			}
			else
			{
				_ResearchButtonBackground.sprite = _ResearchButtonBackgroundDisabled;
				_ResearchButtonLabel.color = _ResearchButtonLabelDisabledColor;
				_ResearchButtonGoldPriceLabel.color = _ResearchButtonLabelDisabledColor;
			}
		}
		
		public Vector3 GetResearchButtonWorldPosition()
		{
			// The local rect center is converted to world space with the button's own transform,
			// giving a point over the middle of the button.
			RectTransform myRectTransform = _ResearchButton.transform as RectTransform;
			return _ResearchButton.transform.TransformPoint(myRectTransform.rect.center);
		}
		
		#endregion
	}
	
	#endregion
}
