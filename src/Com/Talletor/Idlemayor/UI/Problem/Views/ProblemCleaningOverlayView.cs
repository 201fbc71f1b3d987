/*
 * Drives an overlay panel whose button listener is supplied by the caller. Initialize wires that
 * listener, registers the button text as a fixed localized label and the info text as a localized
 * label with parameters, then hides the panel. Show reveals the panel and fills the info text with
 * problem and region names, plus ready-made price and progress strings. Hide only deactivates the
 * container.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Ralviria.Unity.UI.Services.Api;
using Ralviria.Unity.UI.Views;
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.UI.Common.Utilities;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using static Com.Talletor.Idlemayor.Game.Signals.GameHappinessSignals.Requests;
using Com.Talletor.Idlemayor.Game.Utilities;

namespace Com.Talletor.Idlemayor.UI.Problem.Views 
{
	#region View
	
	public class ProblemCleaningOverlayView : UIViewBase 
	{
		#region Variables



		#endregion

		#region Inspector Variables

		[SerializeField]
		private GameObject _Container;

        [SerializeField]
        private Text _InfoLabel;
        
        [SerializeField]
        private Text _PriceLabel;
        
        [SerializeField]
        private Button _ContinueButton;
        
        [SerializeField]
        private Text _ClearButtonText;
        
        [SerializeField]
        private Text _ProgressLabel;

        #endregion

        #region Methods

        public void Initialize(UnityAction onClearButton)
		{
            // The listener is added rather than replaced, so calling Initialize more than once
            // stacks listeners and fires the action once per call.
            _ContinueButton.onClick.AddListener(onClearButton);

			_ViewLocalizedItem.AddStaticLabel(_ClearButtonText, "problemcleaningoverlay_buttonlabel");
			_ViewLocalizedItem.AddDynamicLabel(_InfoLabel, "problemcleaningoverlay_info");

            // The overlay starts hidden, so nothing in the container shows until Show is called.
            _Container.SetActive(false);
		}
		
		public void Uninitialize()
		{
			
		}

        public void Show(string problemName, string regionName, string price, string progress)
        {
            _Container.SetActive(true);

            // The two arguments fill the placeholders of the key registered as dynamic in
            // Initialize, problem name first and region name second.
            _ViewLocalizedItem.SetDynamicLabelParameters(_InfoLabel, problemName, regionName);
            _PriceLabel.text = price;
            _ProgressLabel.text = progress;
        }

        public void Hide()
        {
            _Container.SetActive(false);
        }

        #endregion
    }
	
	#endregion
}
