using Ralviria.Unity.MVC.Mediation;
using Ralviria.Unity.UI.Constants;
using Ralviria.Unity.UI.Signals;

namespace Ralviria.Unity.UI.Views
{
    /// <summary>
    /// The mediator base class for Ralviria.Unity that contains popups of type <see cref="UIPopupViewBase"/>.
    /// Defines which values should be injected by Strange when a mediator is created and define the show/hide interface.
    /// </summary>
    public class UIPopupMediatorBase : UIMediatorBase
    {
        // Dependency injection
        [Inject] protected UISystemSignals.PopupStateChanged _PopupStateChanged;

        /// <summary>
        /// Show the popup mecanisme.
        /// </summary>
        protected void Show(UIPopupViewBase view)
        {
            // Showing is dispatched before the animation starts. Shown only comes from the tween's
            // completion.
            _PopupStateChanged.Dispatch(PopupStates.Showing);
            view.ShowPopup(OnShowComplete);
        }

        /// <summary>
        /// Hide the popup mecanisme.
        /// </summary>
        protected void Hide(UIPopupViewBase view)
        {
            // Hiding the popup does not destroy it. Only the Hidden state is reported when the
            // slide-out ends.
            _PopupStateChanged.Dispatch(PopupStates.Hiding);
            view.HidePopup(OnHideComplete);
        }

        // Complete the show animation.
        private void OnShowComplete()
        {
            _PopupStateChanged.Dispatch(PopupStates.Shown);
        }

        // Complete the hide animation.
        private void OnHideComplete()
        {
            _PopupStateChanged.Dispatch(PopupStates.Hidden);
        }
    }
}
