/*
 * Drives the app's top-level lifecycle through signals. On registration it creates the three
 * overlays, shows the game screen and requests a game load. Each GameLoaded response starts the
 * simulation and opens the offline earnings and problems popups when their counts are positive;
 * GameUnloaded stops the simulation. On pause it cancels the VM program, saves, unloads and closes
 * popups. On resume it requests a load again, so a resume goes through the same GameLoaded path as
 * the first start.
 */
using UnityEngine;
using Ralviria.Unity.MVC.Mediation;
using Ralviria.Unity.UI.Signals;
using Com.Talletor.Idlemayor.Game.Signals;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Ralviria.Unity.Logging;
using Com.Talletor.Idlemayor.Game.Utilities;
using Com.Talletor.Idlemayor.Main.VM.Data;
using Com.Talletor.Idlemayor.Main.VM.Utilities;

namespace Com.Talletor.Idlemayor.Main.Views
{
	public class MainMediator : MediatorBase
	{
        [Inject]
        private MainView _View;

        [Inject]
        private VMStateData _VMStateData;
        [Inject]
        private GameHappinessModel _HappinessModel;
        [Inject]
        private GameSimulationModel _SimulationModel;
        [Inject]
        private InfoLogger _InfoLogger;
        [Inject]
        private VMProgramExecuter _VMProgramExecuter;
        [Inject]
        private GameSimulationUtils _SimulationUtils;

	    [Inject]
        private UISystemSignals.CreateOverlay _CreateOverlaySignal;
        [Inject]
        private UISystemSignals.ShowScreenAtTop _ShowScreenAtTopSignal;
        [Inject]
        private UISystemSignals.ShowPopup _ShowPopupSignal;
        [Inject]
        private UISystemSignals.DestroyAllPopups _DestroyAllPopupsSignal;

	    [Inject]
	    private GameSaveSignals.Request.LoadGame _LoadGameSignal;
        [Inject]
        private GameSaveSignals.Request.UnloadGame _UnloadGameSignal;
        [Inject]
        private GameSaveSignals.Request.SaveGame _SaveGameSignal;
	    
        [Inject]
        private GameSimulationSignals.Request.StartSimulation _StartSimulationSignal;
        [Inject]
        private GameSimulationSignals.Request.StopSimulation _StopSimulationSignal;

        [Inject]
        private GameSaveSignals.Response.GameLoaded _GameLoadedSignal;
        [Inject]
        private GameSaveSignals.Response.GameUnloaded _GameUnloadedSignal;

		public override void OnRegister()
		{
            // Listeners are attached before LoadGame is dispatched below, so a GameLoaded response
            // is received even if it is sent during that dispatch.
            _GameLoadedSignal.AddListener( OnGameLoaded );
            _GameUnloadedSignal.AddListener( OnGameUnloaded );

            _CreateOverlaySignal.Dispatch( "Tutorial_OverlayView" );
            _CreateOverlaySignal.Dispatch( "ProblemCleaning_OverlayView" );
            _CreateOverlaySignal.Dispatch( "UIeffect_OverlayView" );
            _ShowScreenAtTopSignal.Dispatch( "Game_ScreenView" );
            _LoadGameSignal.Dispatch();
		}

		public override void OnRemove()
		{
            _GameLoadedSignal.RemoveListener( OnGameLoaded );
            _GameUnloadedSignal.RemoveListener( OnGameUnloaded );
        }

        private void OnGameLoaded()
        {
            _StartSimulationSignal.Dispatch();
            // The two checks are independent, so both popups may be requested, with offline
            // earnings dispatched first.
            if( _SimulationModel.OfflineEarnings > 0 )
            {
                _ShowPopupSignal.Dispatch( "OfflineEarnings_PopupView", null );
            }
            if( _HappinessModel.TotalProblemCount > 0 )
            {
                _ShowPopupSignal.Dispatch( "Problems_PopupView", null );
            }
        }

        private void OnGameUnloaded()
        {
            _StopSimulationSignal.Dispatch();
        }

		private void OnApplicationQuit()
		{
            _SaveGameSignal.Dispatch();
		}

		private void OnApplicationFocus( bool hasFocus )
        {
            // Only logs; focus changes neither save nor pause anything here.
            _InfoLogger.Log( $"OnApplicationFocus({hasFocus})" );
        }


		private void OnApplicationPause( bool pauseStatus )
        {
            _InfoLogger.Log( $"OnApplicationPause({pauseStatus})" );

            // Cancelling first drops the VM's pending delayed steps before the game is unloaded.
            // Saving comes before unloading so the current state is written first.
            if( pauseStatus )
            {
                _VMProgramExecuter.Cancel( _VMStateData );

                _SaveGameSignal.Dispatch();
                _UnloadGameSignal.Dispatch();
                _DestroyAllPopupsSignal.Dispatch();
            }
            else
            {
                // The resulting GameLoaded response restarts the simulation and repeats the popup
                // checks in OnGameLoaded.
                _LoadGameSignal.Dispatch();
            }
        }
	}
}
