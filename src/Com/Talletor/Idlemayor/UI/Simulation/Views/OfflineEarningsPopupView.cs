/*
 * Holds the offline earnings popup's labels and redeem button. Initialize attaches localized
 * static texts and the redeem callback. Setup writes the already formatted duration and earnings
 * strings. DisableInput and GetRedeemButtonPosition serve the redeem flow: the first blocks
 * further clicks and the second gives the start point for the money effect.
 */
using Ralviria.Unity.UI.Views;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Com.Talletor.Idlemayor.UI.Simulation.Views
{
	public class OfflineEarningsPopupView : UIPopupViewBase
	{
		[SerializeField] private Text _TitleLabel;
		[SerializeField] private Text _InfoLabel;
		[SerializeField] private Text _DurationInfoLabel;
		[SerializeField] private Text _DurationLabel;
		[SerializeField] private Text _EarningsPreLabel;
		[SerializeField] private Text _EarningsLabel;
		[SerializeField] private Text _EarningsPostLabel;
		[SerializeField] private Button _RedeemButton;
		[SerializeField] private Text _RedeemButtonLabel;
		[SerializeField] private Text _RedeemButtonEarningsLabel;

		public void Initialize(UnityAction onRedeemButtonClick)
		{
			_ViewLocalizedItem.AddStaticLabel(_TitleLabel, "offlineearningspopup_title");
			_ViewLocalizedItem.AddStaticLabel(_InfoLabel, "offlineearningspopup_info");
			_ViewLocalizedItem.AddStaticLabel(_DurationInfoLabel, "offlineearningspopup_durationinfo");
			_ViewLocalizedItem.AddStaticLabel(_EarningsPreLabel, "offlineearningspopup_earningspre_label");
			_ViewLocalizedItem.AddStaticLabel(_EarningsPostLabel, "offlineearningspopup_earningspost_label");
			_ViewLocalizedItem.AddStaticLabel(_RedeemButtonLabel, "offlineearningspopup_redeembutton_label");

			_RedeemButton.onClick.AddListener(onRedeemButtonClick);
		}

		public void Uninitialize()
		{
			
		}

		public void Setup(string duration, string earnings)
		{
			_DurationLabel.text = duration;
			_EarningsLabel.text = earnings;

			// The same earnings string is also shown on the redeem button, so the two labels
			// always match.
			_RedeemButtonEarningsLabel.text = earnings;
		}
		
		public void DisableInput()
		{
			_RedeemButton.interactable = false;
		}
		
		public Vector3 GetRedeemButtonPosition()
		{
			// The cast requires the button to sit on a RectTransform. Any other transform throws
			// InvalidCastException.
			var rectTransform = (RectTransform)_RedeemButton.transform;
			// rect.center is in local space relative to the pivot, so TransformPoint yields the
			// visual center in world space. For a 200x80 rect with its pivot at the bottom-left,
			// the local center is (100, 40).
			return rectTransform.TransformPoint(rectTransform.rect.center);
		}
	}
}
