/*
 * Shows the level-up popup for the next level and handles its button. OnRegister computes the
 * level after the current one, looks up its reward through GameRewardUtils, and passes both to the
 * view, with the reward formatted as money text. A click plays a sound, dispatches the level-up
 * request, and hides the popup at once, with no flying-money effect.
 */
using Ralviria.Unity.UI.Constants;
using Ralviria.Unity.UI.Services.Api;
using Ralviria.Unity.UI.Views;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Signals;
using Com.Talletor.Idlemayor.Game.Utilities;
using UnityEngine;

namespace Com.Talletor.Idlemayor.UI.Experience.Views
{
    public class LevelUpPopupMediator : UIPopupMediatorBase
    {
        [Inject]
        private LevelUpPopupView _View;

        [Inject]
        private GameSimulationModel _GameStateModel;

        [Inject]
        private GameExperienceModel _ExperienceModel;

        [Inject]
        private GameRewardUtils _RewardUtils;

        [Inject]
        private StringUtils _StringUtils;

        [Inject]
        private IUISoundService _SoundService;

        [Inject]
        private GameExperienceSignals.Request.LevelUp _LevelUpSignal;

        public override void OnRegister()
        {
            PreViewInitialize(_View, true);
            _View.Initialize(OnLevelUpButtonClick);
            PostViewInitialize();

            // The popup shows the level being reached: at Level 4 it displays 5 and the reward
            // computed for level 5.
            int newLevel = _ExperienceModel.Level + 1;
            double rewardAmount = _RewardUtils.GetLevelUp(newLevel);

            _View.Setup(newLevel, _StringUtils.GetMoneyString(rewardAmount));

            Show(_View);
        }

        public override void OnRemove()
        {
            _View.Uninitialize();
        }

        #region Private Methods

        private void OnLevelUpButtonClick()
        {
            _SoundService.PlayEffect("RedeemMoney_SoundFX");
            // The request is dispatched before Hide, so the level-up is requested even as the
            // popup closes.
            _LevelUpSignal.Dispatch();
            Hide(_View);
        }

        #endregion
    }
}
