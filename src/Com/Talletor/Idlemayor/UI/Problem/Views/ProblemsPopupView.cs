/*
 * Shows the happiness state as a popup: a fill bar sized against its background, a percentage
 * text, a title localized with the problem count, a fixed info text and a button whose listener
 * comes from the caller. Initialize must run before Setup, because Setup sets the parameters of
 * the dynamic title registered there.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Ralviria.Unity.UI.Views;
using Com.Talletor.Idlemayor.Game.Constants;

namespace Com.Talletor.Idlemayor.UI.Problem.Views 
{
	#region View
	
	public class ProblemsPopupView : UIPopupViewBase 
	{
		#region Variables



		#endregion

		#region Inspector Variables

		[SerializeField]
        private Sprite _LowHappinessSprite;
        
        [SerializeField]
        private Sprite _MiddleHappinesSprite;
        
        [SerializeField]
        private Sprite _HighHappinessSprite;

        [SerializeField]
		private Image _Icon;
		
		[SerializeField]
		private Image _BarBackground;
		
		[SerializeField]
		private Image _BarFill;
		
		[SerializeField]
		private Text _PercentageLabel;

        [SerializeField]
        private Text _TitleLabel;

        [SerializeField]
        private Text _InfoLabel;

        [SerializeField]
        private Button _ShowProblemsButton;
        
        [SerializeField]
        private Text _ShowProblemsButtonLabel;

        #endregion

        #region Methods

        public void Initialize(UnityAction onShowProblemsButtonClickListener)
		{
			_ViewLocalizedItem.AddStaticLabel(_InfoLabel, "problemspopup_info");
            _ViewLocalizedItem.AddDynamicLabel(_TitleLabel, "problemspopup_title");
            
            _ViewLocalizedItem.AddStaticLabel(_ShowProblemsButtonLabel, "problemspopup_buttonlabel");
            
            _ShowProblemsButton.onClick.AddListener(onShowProblemsButtonClickListener);
		}
		
		public void Uninitialize()
		{
			
		}
		
		public void Setup(float happinessRate, string percentageText, int problemCount)
		{
            // The fill width is the background's current width times the rate, so a 400-unit
            // background at rate 0.75 gives 300 units. The rate is not clamped here, so values
            // outside 0 to 1 are used as given.
            _BarFill.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _BarBackground.rectTransform.rect.width * (happinessRate));
            _PercentageLabel.text = percentageText;

            // The count fills the placeholder of the title key registered as dynamic in
            // Initialize.
            _ViewLocalizedItem.SetDynamicLabelParameters(_TitleLabel, problemCount);
		}
		
		#endregion
	}
	
	#endregion
}
