/*
 * Turns UI signals into changes to the screen stack, the popup queue, the blockers and the
 * overlays held in the injected models. Each nested class is a command bound to the matching
 * signal. It gets its models and UISystemUtils by injection and does its work in ExecuteMethod.
 * The screen commands share one order: read the old top name, remove the old top, add the new top,
 * update navigation, then dispatch TopScreenChanged with the old and new names. Popups run one at
 * a time: ShowPopup queues while one is active, and PopupStateChanged creates the next queued
 * popup after the current one reports Hidden.
 */
using Ralviria.Unity.UI.Constants;
using Ralviria.Unity.UI.Models.Api;
using static Ralviria.Unity.UI.Signals.UISystemSignals;
using Ralviria.Unity.UI.Utilities;

namespace Ralviria.Unity.UI.Commands
{
    public class UISystemCommands
    {
        #region ProgressBlocker

        /// <summary>
        /// Raises the progress blocker held by the scene model; HideProgressBlocker below lowers it
        /// again.
        /// </summary>
        public class ShowProgressBlocker : Ralviria.Unity.UI.Signals.UISystemSignals.ShowProgressBlocker.Command
        {
            [Inject]
            private IUISceneObjectsModel _UISceneModel;

            protected override void ExecuteMethod()
            {
                _UISceneModel.ProgressBlocker.Show();
            }
        }

        public class HideProgressBlocker : Ralviria.Unity.UI.Signals.UISystemSignals.HideProgressBlocker.Command
        {
            [Inject]
            private IUISceneObjectsModel _UISceneModel;

            protected override void ExecuteMethod()
            {
                _UISceneModel.ProgressBlocker.Hide();
            }
        }

        #endregion

        #region Screens

        public class ShowScreenAtTop : Ralviria.Unity.UI.Signals.UISystemSignals.ShowScreenAtTop.Command
        {
            [Inject]
            private UISystemUtils _UISystemUtils;
            [Inject]
            private IUISystemModel _UISystemModel;
            [Inject]
            private TopScreenChanged _TopScreenChangedSignal;

            protected override void ExecuteMethod(string screenName)
            {
                // Stays empty when the stack is empty, so the first screen reaches
                // UpdateNavigation and TopScreenChanged listeners with an empty previous name.
                string previousName = string.Empty;
                // TopScreenName peeks the stack, so it is read only when there is a top to read.
                if (_UISystemModel.ScreenStackCount > 0)
                {
                    previousName = _UISystemModel.TopScreenName;
                    // The old top leaves with the Hidden transition, where ReplaceTopScreen sends
                    // it out to the left.
                    _UISystemUtils.RemoveTopScreen(ScreenRemoveTransitions.Hidden);
                }
                _UISystemUtils.AddScreenToTop(screenName, ScreenShowTransition.Added);
                // UpdateNavigation runs before the dispatch, so TopScreenChanged listeners run
                // after navigation has been handled.
                _UISystemUtils.UpdateNavigation(previousName, screenName);
                _TopScreenChangedSignal.Dispatch(previousName, screenName);
            }
        }

        public class ReplaceTopScreen : Ralviria.Unity.UI.Signals.UISystemSignals.ReplaceTopScreen.Command
        {
            [Inject]
            private UISystemUtils _UISystemUtils;
            [Inject]
            private IUISystemModel _UISystemModel;
            [Inject]
            private TopScreenChanged _TopScreenChangedSignal;

            protected override void ExecuteMethod(string screenName)
            {
                // Unlike ShowScreenAtTop, replacing needs an existing top; an empty stack throws
                // instead of becoming a first push.
                if (_UISystemModel.ScreenStackCount == 0)
                {
                    throw new System.Exception("Can not destroy top screen, stack is empty");
                }

                string previousName = _UISystemModel.TopScreenName;
                // The old top leaves to the left and the new one comes in from the right, a
                // sideways swap rather than the Hidden and Added pair used by ShowScreenAtTop.
                _UISystemUtils.RemoveTopScreen(ScreenRemoveTransitions.RemovedToLeft);
                _UISystemUtils.AddScreenToTop(screenName, ScreenShowTransition.ReplaceFromRight);
                _UISystemUtils.UpdateNavigation(previousName, screenName);
                _TopScreenChangedSignal.Dispatch(previousName, screenName);
            }
        }

        /// <summary>
        /// Goes back one screen: the top is removed and the entry beneath it becomes the visible
        /// top again.
        /// </summary>
        public class CloseTopScreen : Ralviria.Unity.UI.Signals.UISystemSignals.CloseTopScreen.Command
        {
            [Inject]
            private UISystemUtils _UISystemUtils;
            [Inject]
            private IUISystemModel _UISystemModel;
            [Inject]
            private TopScreenChanged _TopScreenChangedSignal;

            protected override void ExecuteMethod()
            {
                if (_UISystemModel.ScreenStackCount == 0)
                {
                    throw new System.Exception("Can not destroy top screen, stack is empty");
                }

                string previousName = _UISystemModel.TopScreenName;
                _UISystemUtils.RemoveTopScreen(ScreenRemoveTransitions.Removed);
                // Checked again after the removal above; closing the only screen throws here,
                // after the old top is already gone.
                if (_UISystemModel.ScreenStackCount == 0)
                {
                    throw new System.Exception("Can not restore previous screen, stack is empty");
                }

                string newName = _UISystemModel.TopScreenName;
                // The revealed entry is popped from the model before AddScreenToTop is called for
                // the same name, so it returns with the Shown transition. Example: with stack A,
                // B, C and C on top, C is removed, B is read as newName, popped and added back,
                // leaving A, B.
                _UISystemModel.RemoveTopScreen();
                _UISystemUtils.AddScreenToTop(newName, ScreenShowTransition.Shown);
                _UISystemUtils.UpdateNavigation(previousName, newName);
                _TopScreenChangedSignal.Dispatch(previousName, newName);
            }
        }

        /// <summary>
        /// Goes back to a named screen deeper in the stack and drops every entry above it.
        /// </summary>
        public class CloseScreensUntil : Ralviria.Unity.UI.Signals.UISystemSignals.CloseScreensUntil.Command
        {
            [Inject]
            private UISystemUtils _UISystemUtils;
            [Inject]
            private IUISystemModel _UISystemModel;
            [Inject]
            private TopScreenChanged _TopScreenChangedSignal;

            protected override void ExecuteMethod(string screenName)
            {
                string previousName = _UISystemModel.TopScreenName;
                // Only the current top goes through UISystemUtils with the Removed transition; the
                // entries under it are popped from the model alone.
                _UISystemUtils.RemoveTopScreen(ScreenRemoveTransitions.Removed);

                // Example: with stack A, B, C, D, D on top and screenName B, D leaves through
                // RemoveTopScreen above, the loop pops C, the next line pops B, and B is added
                // back on top, leaving A, B. If no entry named screenName remains, the loop pops
                // until TopScreenName peeks an empty stack and throws.
                while (_UISystemModel.TopScreenName != screenName)
                {
                    _UISystemModel.RemoveTopScreen();
                }
                // The target entry is popped too, because AddScreenToTop below brings it back as
                // the new top.
                _UISystemModel.RemoveTopScreen();

                _UISystemUtils.AddScreenToTop(screenName, ScreenShowTransition.Shown);
                _UISystemUtils.UpdateNavigation(previousName, screenName);
                _TopScreenChangedSignal.Dispatch(previousName, screenName);
            }
        }

        #endregion

        #region Popups

        public class ShowPopup : Ralviria.Unity.UI.Signals.UISystemSignals.ShowPopup.Command
        {
            [Inject]
            private UISystemUtils _UISystemUtils;
            [Inject]
            private IUISceneObjectsModel _UISceneModel;
            [Inject]
            private IUISystemModel _UISystemModel;

            protected override void ExecuteMethod(string popupName, System.Action preShow)
            {
                // While a popup is on screen, the request waits in the queue with its preShow,
                // which runs only when PopupStateChanged dequeues it.
                if (_UISystemModel.ActivePopupInstance != null)
                {
                    _UISystemModel.AddPopupToQueue(popupName, preShow);
                    return;
                }

                // The popup blocker goes up before preShow and creation, and it stays up until the
                // last queued popup reports Hidden.
                _UISceneModel.PopupBlocker.Show();

                // preShow is optional and runs before the popup is created.
                if (preShow != null)
                {
                    preShow();
                }
                _UISystemUtils.CreatePopup(popupName);
            }
        }

        public class DestroyAllPopups : Ralviria.Unity.UI.Signals.UISystemSignals.DestroyAllPopups.Command
        {
            [Inject]
            private IUISystemModel _UISystemModel;
            [Inject]
            private UISystemUtils _UISystemUtils;
            [Inject]
            private IUISceneObjectsModel _UISceneModel;

            protected override void ExecuteMethod()
            {
                // Does nothing when no popup is active. The queue is cleared after the active
                // popup is destroyed, and it is only touched here while a popup is active. The
                // blockers come down as when the last popup hides.
                if (_UISystemModel.ActivePopupInstance != null)
                {
                    _UISystemUtils.DestroyPopup();
                    // ClearPopupsQueue also sets the active popup to an empty name and a null
                    // instance, so the next ShowPopup creates a popup instead of queueing it.
                    _UISystemModel.ClearPopupsQueue();
                    _UISceneModel.PopupBlocker.Hide();
                    _UISceneModel.PointerInputBlocker.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Follows the active popup through its states. Pointer input is blocked while the popup
        /// animates in or out. Once it is hidden, it is destroyed and the next queued popup, if
        /// any, is created.
        /// </summary>
        public class PopupStateChanged : Ralviria.Unity.UI.Signals.UISystemSignals.PopupStateChanged.Command
        {
            [Inject]
            private UISystemUtils _UISystemUtils;
            [Inject]
            private IUISceneObjectsModel _UISceneModel;
            [Inject]
            private IUISystemModel _UISystemModel;
            [Inject]
            private AllPopupsClosed _AllPopupsClosedSignal;

            protected override void ExecuteMethod(PopupStates state)
            {
                switch (state)
                {
                    // Showing and Hiding block pointer input and Shown releases it; any state not
                    // listed here does nothing.
                    case PopupStates.Showing:
                        _UISceneModel.PointerInputBlocker.SetActive(true);
                        break;
                    case PopupStates.Shown:
                        _UISceneModel.PointerInputBlocker.SetActive(false);
                        break;
                    case PopupStates.Hiding:
                        _UISceneModel.PointerInputBlocker.SetActive(true);
                        break;
                    case PopupStates.Hidden:
                        _UISystemUtils.DestroyPopup();

                        // When requests are waiting, the next one is taken in FIFO order and the
                        // popup blocker stays up; pointer input, blocked since Hiding, stays
                        // blocked until the new popup reaches Shown.
                        if (_UISystemModel.PopupQueueCount > 0)
                        {
                            string name;
                            System.Action preShow;
                            _UISystemModel.RemovePopupFromQueue(out name, out preShow);
                            if (preShow != null)
                            {
                                preShow();
                            }
                            _UISystemUtils.CreatePopup(name);
                        }
                        else
                        {
                            // The last popup has closed, so both blockers come down and
                            // AllPopupsClosed tells listeners the queue is empty.
                            _UISceneModel.PopupBlocker.Hide();
                            _UISceneModel.PointerInputBlocker.SetActive(false);
                            _AllPopupsClosedSignal.Dispatch();
                        }
                        break;
                }
            }
        }

        #endregion

        #region Overlays

        public class CreateOverlay : Ralviria.Unity.UI.Signals.UISystemSignals.CreateOverlay.Command
        {
            [Inject]
            private IUIResourceModel _ResourceModel;
            [Inject]
            private IUISceneObjectsModel _SceneModel;
            [Inject]
            private IUISystemModel _UISystemModel;

            protected override void ExecuteMethod(string overlayName)
            {
                // With UIResourceModel, an unknown name throws KeyNotFoundException before
                // anything is instantiated.
                var prefab = _ResourceModel.GetOverlayPrefab(overlayName);
                var container = _SceneModel.OverlayContainer;
                var instance = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(prefab, container.transform);
                // UISystemModel stores overlays by name through the indexer, so creating the same
                // name twice leaves only the newest instance for GetOverlay to return.
                _UISystemModel.AddOverlay(overlayName, instance);
            }
        }

        #endregion
    }
}
