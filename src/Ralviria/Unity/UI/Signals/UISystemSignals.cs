using System;
using Ralviria.Unity.MVC.Signaling;
using Ralviria.Unity.UI.Constants;

namespace Ralviria.Unity.UI.Signals
{
    /// <summary>
    /// The signals specific to the MVC aspect of Bit34Unity.
    /// </summary>
    public class UISystemSignals
    {
        /// <summary>
        /// Show the progress blocker.
        /// </summary>
        public class ShowProgressBlocker : Signal
        {
            /// <summary>
            /// Each signal declares its own Command type, so a command can be bound to this signal
            /// alone rather than to every signal of the same shape.
            /// </summary>
            public class Command : Signal.CommandBase { }
        }

        /// <summary>
        /// Hide the progress blocker.
        /// </summary>
        public class HideProgressBlocker : Signal
        {
            public class Command : Signal.CommandBase { }
        }

        /// <summary>
        /// Show the screen with the prefab <paramref name="screenName"/> at the top of the stack.
        /// </summary>
        public class ShowScreenAtTop : Signal<string>
        {
            public class Command : Signal<string>.CommandBase { }
        }

        /// <summary>
        /// Replaces the top screen with the screen <paramref name="screenName"/>.
        /// </summary>
        public class ReplaceTopScreen : Signal<string>
        {
            public class Command : Signal<string>.CommandBase { }
        }

        /// <summary>
        /// Close the screen at the top of the stack.
        /// </summary>
        public class CloseTopScreen : Signal
        {
            public class Command : Signal.CommandBase { }
        }

        /// <summary>
        /// Close the screens on the stack until reaching <paramref name="screenName"/>.
        /// All screens, including <paramref name="screenName"/>, will trigger the close animation, but only those above
        /// the <paramref name="screenName"/> will be destroyed.
        /// </summary>
        public class CloseScreensUntil : Signal<string>
        {
            public class Command : Signal<string>.CommandBase { }
        }

        /// <summary>
        /// The signal fired when the top screen on the screen stack changes.
        /// <paramref name="previousScreen"/>, can be empty if there was no previous screen.
        /// <paramref name="newScreen"/>, can be empty if there is no new screen.
        /// </summary>
        public class TopScreenChanged : Signal<string, string>
        {
            /// <summary>
            /// Listeners must accept an empty string in either argument: the first screen shown has
            /// no previous one, and closing the last screen leaves no new one.
            /// </summary>
            public class Command : Signal<string, string>.CommandBase { }
        }

        /// <summary>
        /// Show the popup with the prefab <paramref name="popupName"/>.
        /// When the popup is destroyed with <see cref="DestroyAllPopups"/> the event <paramref name="destroyed"/>
        /// is called.
        /// </summary>
        public class ShowPopup : Signal<string, Action>
        {
            public class Command : Signal<string, Action>.CommandBase { }
        }

        /// <summary>
        /// Destroy all popups currently shown.
        /// If a popup was displayed with the event <see cref="ShowPopup"/> it will call the event given
        /// for that popup.
        /// </summary>
        public class DestroyAllPopups : Signal
        {
            public class Command : Signal.CommandBase { }
        }

        /// <summary>
        /// The signal fired when the popup state changes.
        /// </summary>
        public class PopupStateChanged : Signal<PopupStates>
        {
            /// <summary>
            /// UIPopupMediatorBase dispatches this as Showing, then Shown when the slide-in ends,
            /// and Hiding, then Hidden when the slide-out ends. A popup view that is not primary
            /// never animates, so it only ever reports Showing or Hiding.
            /// </summary>
            public class Command : Signal<PopupStates>.CommandBase { }
        }

        /// <summary>
        /// The signal fired when all popups are closed.
        /// </summary>
        public class AllPopupsClosed : Signal
        {
            /// <summary>
            /// Carries no popup name, so listeners cannot tell which popup was last; they only
            /// learn that none is left.
            /// </summary>
            public class Command : Signal.CommandBase { }
        }

        /// <summary>
        /// Create the overlay with the prefab <paramref name="overlayName"/>.
        /// </summary>
        public class CreateOverlay : Signal<string>
        {
            public class Command : Signal<string>.CommandBase { }
        }
    }
}
