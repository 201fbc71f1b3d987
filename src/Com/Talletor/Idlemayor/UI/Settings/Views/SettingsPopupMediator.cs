/*
 * Drives the settings popup. On register it wires the view's callbacks, seeds the two toggles from
 * the settings model and shows the popup. Each toggle change is written to the settings model and
 * then the whole model is stored to file at once. Reset progress dispatches unload, delete-save
 * and load in sequence and then hides the popup. The two cheat handlers act directly on the
 * simulation model.
 */
using Ralviria.Unity.UI.Models.Api;
using Ralviria.Unity.UI.Views;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using static Com.Talletor.Idlemayor.Game.Signals.GameSaveSignals.Request;
using Ralviria.Unity.UserData.Services.Api;
using UnityEngine.Events;

namespace Com.Talletor.Idlemayor.UI.Settings.Views
{
	public class SettingsPopupMediator : UIPopupMediatorBase
	{
		[Inject] private SettingsPopupView _View;
		[Inject] private GameSimulationModel _SimulationModel;
		[Inject] private IUISettingsModel _SettingsModel;
		[Inject] private IUserDataService _UserDataService;
		[Inject] private UnloadGame _UnloadGameSignal;
		[Inject] private DeleteSave _DeleteSaveSignal;
		[Inject] private LoadGame _LoadGameSignal;
		
		public override void OnRegister()
		{
			PreViewInitialize(_View);
			
			_View.Initialize(OnCloseButtonClick,
				OnMusicToggleButtonClick,
				OnEffectToggleButtonClick,
				OnResetProgressButtonClick,
				OnMoneyCheatButtonClick,
				OnGoldCheatButtonClick);
			
			PostViewInitialize();

			// Must follow Initialize, because the view creates its toggle items there and Setup
			// calls into them.
			_View.Setup(_SettingsModel.UIBackgroundMusicEnabled, _SettingsModel.UISoundEffectsEnabled);

			Show(_View);
		}

		public override void OnRemove()
		{
			_View.Uninitialize();
		}

		void OnCloseButtonClick()
		{
			Hide(_View);
		}

		void OnMusicToggleButtonClick(bool state)
		{
			_SettingsModel.SetUIBackgroundMusicEnabled(state);
			// Persists on every click rather than when the popup closes, so a change survives even
			// if the popup is never closed normally.
			_UserDataService.StoreToFile(_SettingsModel);
		}

		void OnEffectToggleButtonClick(bool state)
		{
			_SettingsModel.SetUISoundEffectsEnabled(state);
			_UserDataService.StoreToFile(_SettingsModel);
		}

		void OnResetProgressButtonClick()
		{
			// The order is unload, then delete the save, then load, so the load runs only after
			// the save has been deleted.
			_UnloadGameSignal.Dispatch();
			_DeleteSaveSignal.Dispatch();
			_LoadGameSignal.Dispatch();

			Hide(_View);
		}

		void OnMoneyCheatButtonClick()
		{
			// Passes the current Money as the tax amount; with Money at 500, CollectTax receives
			// 500.
			_SimulationModel.CollectTax(_SimulationModel.Money);
		}

		void OnGoldCheatButtonClick()
		{
			_SimulationModel.GoldEarned(10);
		}
	}
}
