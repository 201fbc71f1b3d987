/*
 * Builds the settings popup. Initialize localizes the title and reset label, creates both toggle
 * items from a single prefab inside their own placeholders, and attaches the mediator's callbacks
 * to the close, reset and cheat buttons. The cheat container is deactivated at the end of
 * Initialize. Setup only pushes saved on/off values into the toggles, so it must run after
 * Initialize, when the toggles exist.
 */
using Ralviria.Unity.UI.Views;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Com.Talletor.Idlemayor.UI.Settings.Views
{
	using Elements;

	public class SettingsPopupView : UIPopupViewBase
	{
		[SerializeField] private Text _Title;
		[SerializeField] private Button _CloseButton;
		[SerializeField] private GameObject _ToggleItemPrefab;
		[SerializeField] private RectTransform _MusicTogglePlaceholder;
		[SerializeField] private RectTransform _EffectTogglePlaceholder;
		
		[Header("Cheat Controls")]
		[SerializeField] private GameObject _CheatContainer;
		[SerializeField] private Button _ResetProgressButton;
		[SerializeField] private Text _ResetProgressButtonLabel;
		[SerializeField] private Button _MoneyCheatButton;
		[SerializeField] private Button _GoldCheatButton;

		private SettingsToggleItem _MusicToggle;
		private SettingsToggleItem _EffectToggle;

		public void Initialize(UnityAction onCloseButtonClick,
			System.Action<bool> onMusicToggleButtonClick,
			System.Action<bool> onEffectToggleButtonClick,
			UnityAction onResetProgressButtonClick,
			UnityAction onMoneyCheatButtonListener,
			UnityAction onGoldCheatButtonListener)
		{
			_ViewLocalizedItem.AddStaticLabel(_Title, "settings_title");
			_CloseButton.onClick.AddListener(onCloseButtonClick);

			// Both toggles are created from the same prefab. Only the placeholder, label key and
			// callback given to Setup tell them apart.
			_MusicToggle = CreateElementWithPlaceholder<SettingsToggleItem>(_ToggleItemPrefab, _MusicTogglePlaceholder);
			_MusicToggle.Setup("settings_music_label", onMusicToggleButtonClick);

			_EffectToggle = CreateElementWithPlaceholder<SettingsToggleItem>(_ToggleItemPrefab, _EffectTogglePlaceholder);
			_EffectToggle.Setup("settings_effect_label", onEffectToggleButtonClick);

			_ResetProgressButton.onClick.AddListener(onResetProgressButtonClick);
			_ViewLocalizedItem.AddStaticLabel(_ResetProgressButtonLabel, "settings_resetProgress_button");

			_MoneyCheatButton.onClick.AddListener(onMoneyCheatButtonListener);
			_GoldCheatButton.onClick.AddListener(onGoldCheatButtonListener);
			
			// The cheat buttons already have their listeners at this point; deactivating the
			// container only hides them.
			_CheatContainer.SetActive(false);
		}

		public void Uninitialize()
		{
			
		}

		/// <summary>
		/// SetState does not invoke the toggle callbacks, so reflecting the stored values here does
		/// not trigger another save.
		/// </summary>
		public void Setup(bool musicState, bool effectState)
		{
			_MusicToggle.SetState(musicState);
			_EffectToggle.SetState(effectState);
		}
	}
}
