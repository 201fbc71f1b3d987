/*
 * Connects the fly-money and fly-gold requests to the effects overlay. On register it initializes
 * the view and subscribes to both signals. Each request is answered by asking UITargetUtils for
 * the matching bar's world position and letting the view fly a prefab from the given start to that
 * bar, passing the caller's callback through. On remove it unsubscribes before tearing down the
 * view.
 */
using Ralviria.Unity.MVC.Signaling;
using Ralviria.Unity.UI.Views;
using Com.Talletor.Idlemayor.UI.Common.Utilities;
using Com.Talletor.Idlemayor.UI.Effects.Signals;
using Com.Talletor.Idlemayor.UI.Common.Constants;
using DG.Tweening;
using UnityEngine;
using System;

namespace Com.Talletor.Idlemayor.UI.Effects.Views
{
    public class UIEffectsOverlayMediator : UIMediatorBase
    {
        [Inject]
        private UIEffectsOverlayView _View;

        [Inject]
        private UITargetUtils _UITargetUtils;

        [Inject]
        private UIEffectSignals.Request.FlyMoney _FlyMoneySignal;

        [Inject]
        private UIEffectSignals.Request.FlyGold _FlyGoldSignal;

        private bool _ListenersAdded;

        public override void OnRegister()
        {
            PreViewInitialize(_View, true);
            _View.Initialize();
            PostViewInitialize();
            
            AddSignalListeners();
        }
        
        public override void OnRemove()
        {
            RemoveSignalListeners();
            _View.Uninitialize();
            PostViewUninitialize();
        }

        private void AddSignalListeners()
        {
            // The flag lets RemoveSignalListeners skip unsubscribing when the listeners were never
            // added, and makes a second removal do nothing.
            _ListenersAdded = true;

            _FlyMoneySignal.AddListener(OnFlyMoney);
            _FlyGoldSignal.AddListener(OnFlyGold);
        }

        private void RemoveSignalListeners()
        {
            if (_ListenersAdded)
            {
                _ListenersAdded = false;
                
                _FlyMoneySignal.RemoveListener(OnFlyMoney);
                _FlyGoldSignal.RemoveListener(OnFlyGold);
            }
        }

        private void OnFlyMoney(Vector3 worldPosition, Action onComplete)
        {
            // The end position is looked up when the request arrives, so the flight heads to
            // wherever the money bar is at that moment.
            _View.FlyMoney(worldPosition, _UITargetUtils.GetUITargetPosition(UITargets.MoneyBar), onComplete);
        }

        private void OnFlyGold(Vector3 worldPosition, Action onComplete)
        {
            _View.FlyGold(worldPosition, _UITargetUtils.GetUITargetPosition(UITargets.GoldBar), onComplete);
        }

    }
}
