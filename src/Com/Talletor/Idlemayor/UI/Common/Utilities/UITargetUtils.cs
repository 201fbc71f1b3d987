/*
 * Finds the world position of a named UI element, so that effects can fly toward it. The money and
 * gold bar positions come from the GameScreenView on the top screen, and the redeem button
 * position comes from the OfflineEarningsPopupView on the active popup; any other target yields
 * the zero vector.
 */
using Ralviria.Unity.UI.Models.Api;
using Com.Talletor.Idlemayor.UI.Common.Constants;
using Com.Talletor.Idlemayor.UI.Donation.Views;
using Com.Talletor.Idlemayor.UI.Game.Views;
using Com.Talletor.Idlemayor.UI.Simulation.Views;
using UnityEngine;

namespace Com.Talletor.Idlemayor.UI.Common.Utilities
{
    public class UITargetUtils
    {
        [Inject]
        private IUISystemModel _UISystemModel;

        public Vector3 GetUITargetPosition(UITargets target)
        {
            switch (target)
            {
                case UITargets.MoneyBar:
                {
                    // Requires the game screen to be the top screen, because GetComponent returns
                    // null when the GameScreenView is absent.
                    return _UISystemModel.TopScreenInstance.GetComponent<GameScreenView>().GetMoneyBarWorldPosition();
                }
                case UITargets.GoldBar:
                {
                    return _UISystemModel.TopScreenInstance.GetComponent<GameScreenView>().GetGoldBarWorldPosition();
                }
                case UITargets.RedeemofflineEarningButton:
                {
                    return _UISystemModel.ActivePopupInstance.GetComponent<OfflineEarningsPopupView>().GetRedeemButtonPosition();
                }
            }

            return new Vector3();
        }
    }
}
