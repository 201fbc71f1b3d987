/*
 * Sets up the UI system inside an MVC context. It registers the UI models, the sound service and
 * UISystemUtils with the injector, and binds each UI signal to its command. UISystemBindings must
 * run after ILocalizationModel and IUISettingsModel are bound, since it checks for both and throws
 * otherwise. The resource model, the scene objects model and the sound service come in as ready
 * instances, while each call makes a fresh UISystemModel.
 */
using Ralviria.Unity.Localization.Models.Api;
using Ralviria.Unity.MVC.Context;
using Ralviria.Unity.UI.Commands;
using Ralviria.Unity.UI.Constants;
using Ralviria.Unity.UI.Models.Api;
using Ralviria.Unity.UI.Models.Impl;
using Ralviria.Unity.UI.Services.Api;
using static Ralviria.Unity.UI.Signals.UISystemSignals;
using Ralviria.Unity.UI.Utilities;

namespace Ralviria.Unity.UI.Context
{
    public class UIMVCContext : MVCContext
    {
        public UIMVCContext(UIMVCContextView uiContextView, bool throwInjectionErrors = true) 
            : base(uiContextView, throwInjectionErrors) { }

        /// <summary>
        /// Casts the base ContextView; an explicit cast throws InvalidCastException if it holds
        /// another type.
        /// </summary>
        public UIMVCContextView UIContextView => (UIMVCContextView)ContextView;

        protected void UISystemBindings(IUIResourceModel resourceModel, IUISceneObjectsModel sceneObjectsModel, IUISoundService soundService)
        {
            // Both checks run first, so a missing dependency fails before any UI binding is added.
            if (!_Injector.HasBindingForType(typeof(ILocalizationModel)))
                throw new System.Exception("UI System requires a binding for ILocalizationModel");
            if (!_Injector.HasBindingForType(typeof(IUISettingsModel)))
                throw new System.Exception("UI System requires a binding for IUISettingsModel");

            _Injector.AddBinding<IUIResourceModel>().ToValue(resourceModel);
            _Injector.AddBinding<IUISceneObjectsModel>().ToValue(sceneObjectsModel);
            // This single instance is bound as a value, so every command that injects
            // IUISystemModel shares the same screen stack and popup queue.
            _Injector.AddBinding<IUISystemModel>().ToValue(new UISystemModel());
            _Injector.AddBinding<IUISoundService>().ToValue(soundService);

            _Injector.AddBinding<UISystemUtils>().ToType<UISystemUtils>();

            // TopScreenChanged and AllPopupsClosed get no command here; the screen and popup
            // commands dispatch them for other listeners.
            _SignalCommandBinder.BindSignal<TopScreenChanged, TopScreenChanged.Command>();
            _SignalCommandBinder.BindSignal<AllPopupsClosed, AllPopupsClosed.Command>();
            _SignalCommandBinder.BindSignal<ShowProgressBlocker, ShowProgressBlocker.Command>().ToCommand<UISystemCommands.ShowProgressBlocker>();
            _SignalCommandBinder.BindSignal<HideProgressBlocker, HideProgressBlocker.Command>().ToCommand<UISystemCommands.HideProgressBlocker>();
            _SignalCommandBinder.BindSignal<ShowScreenAtTop, ShowScreenAtTop.Command>().ToCommand<UISystemCommands.ShowScreenAtTop>();
            _SignalCommandBinder.BindSignal<ReplaceTopScreen, ReplaceTopScreen.Command>().ToCommand<UISystemCommands.ReplaceTopScreen>();
            _SignalCommandBinder.BindSignal<CloseTopScreen, CloseTopScreen.Command>().ToCommand<UISystemCommands.CloseTopScreen>();
            _SignalCommandBinder.BindSignal<CloseScreensUntil, CloseScreensUntil.Command>().ToCommand<UISystemCommands.CloseScreensUntil>();
            _SignalCommandBinder.BindSignal<ShowPopup, ShowPopup.Command>().ToCommand<UISystemCommands.ShowPopup>();
            _SignalCommandBinder.BindSignal<DestroyAllPopups, DestroyAllPopups.Command>().ToCommand<UISystemCommands.DestroyAllPopups>();
            _SignalCommandBinder.BindSignal<PopupStateChanged, PopupStateChanged.Command>().ToCommand<UISystemCommands.PopupStateChanged>();
            _SignalCommandBinder.BindSignal<CreateOverlay, CreateOverlay.Command>().ToCommand<UISystemCommands.CreateOverlay>();
        }
    }
}
