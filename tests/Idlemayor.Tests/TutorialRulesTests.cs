using Minic.DI;
using Ralviria.Unity.MVC.Signaling;
using Ralviria.Unity.UI.Constants;
using Ralviria.Unity.UI.Models.Api;
using Ralviria.Unity.UI.Models.Impl;
using Ralviria.Unity.UI.Signals;
using Com.Talletor.Idlemayor.Main.VM.Constants;
using Com.Talletor.Idlemayor.Main.VM.Data;
using Com.Talletor.Idlemayor.Main.VM.Utilities;
using Com.Talletor.Idlemayor.Tutorial.Constants;
using Com.Talletor.Idlemayor.Tutorial.Models.Impl;
using Com.Talletor.Idlemayor.Tutorial.Signals;
using Com.Talletor.Idlemayor.Tutorial.VM.Constants;
using Com.Talletor.Idlemayor.Tutorial.VM.Data;
using Com.Talletor.Idlemayor.Tutorial.VM.Signals;
using Com.Talletor.Idlemayor.Tutorial.VM.Utilities;
using Com.Talletor.Idlemayor.UI.Tutorial.Utilities;
using Com.Talletor.Idlemayor.UI.VM.Constants;
using Com.Talletor.Idlemayor.UI.VM.Data;
using Com.Talletor.Idlemayor.UI.VM.Signals;
using Com.Talletor.Idlemayor.UI.VM.Utilities;
using Xunit;

namespace Idlemayor.Tests
{
    /// <summary>
    /// The tutorial's wait rules, through the program's executer, handlers, commands and
    /// TutorialUtils, bound as IdlemayorContext binds them on the real injector and binder.
    /// </summary>
    public class TutorialRulesTests
    {
        private readonly Injector _Injector;
        private readonly UISystemModel _UISystemModel = new UISystemModel();
        private bool _Completed;

        public TutorialRulesTests()
        {
            // Members the wait rules never touch (game models, loggers, save signal) stay unbound.
            _Injector = new Injector(false);
            var binder = new SignalCommandBinder(_Injector, (error, message) => { });
            _Injector.AddBinding<IUISystemModel>().ToValue(_UISystemModel);
            _Injector.AddBinding<VMStateData>().ToType<VMStateData>();
            _Injector.AddBinding<VMProgramExecuter>().ToType<VMProgramExecuter>();
            _Injector.AddBinding<UIVMOpcodeHandler>().ToType<UIVMOpcodeHandler>();
            _Injector.AddBinding<TutorialVMOpcodeHandler>().ToType<TutorialVMOpcodeHandler>();
            _Injector.AddBinding<TutorialModel>().ToType<TutorialModel>();
            _Injector.AddBinding<TutorialDataModel>().ToType<TutorialDataModel>();
            _Injector.AddBinding<TutorialUtils>().ToType<TutorialUtils>();
            binder.BindSignal<UIVMSignals.UIOpcode, UIVMSignals.UIOpcode.Command>();
            binder.BindSignal<TutorialVMSignals.TutorialOpcode, TutorialVMSignals.TutorialOpcode.Command>();
            binder.BindSignal<UISystemSignals.PopupStateChanged, UISystemSignals.PopupStateChanged.Command>()
                .ToCommand<TutorialCommands.PopupStateChanged>();
            binder.BindSignal<TutorialSignals.ContinueTutorial, TutorialSignals.ContinueTutorial.Command>()
                .ToCommand<TutorialCommands.ContinueTutorial>();

            var executer = _Injector.GetInstance<VMProgramExecuter>();
            executer.AddHandler(VMOpcodeCategoryTypes.UI, _Injector.GetInstance<UIVMOpcodeHandler>().HandleVMOpcode);
            executer.AddHandler(VMOpcodeCategoryTypes.Tutorial, _Injector.GetInstance<TutorialVMOpcodeHandler>().HandleVMOpcode);
            _Injector.GetInstance<TutorialModel>().Start(TutorialTypes.Intro);
        }

        private bool Start(VMProgramBuilder builder)
        {
            return _Injector.GetInstance<VMProgramExecuter>().Start(builder.CreateProgram(), _Injector.GetInstance<VMStateData>(), () => _Completed = true);
        }

        private void Popup(string name, PopupStates state)
        {
            _UISystemModel.SetActivePopup(name, null);
            _Injector.GetInstance<UISystemSignals.PopupStateChanged>().Dispatch(state);
        }

        [Fact]
        public void PopupWaitsResumeWhenTheirPopupOpensAndTheConstructionPickWhenItHides()
        {
            Assert.False(Start(new VMProgramBuilder()
                .WaitForPopupToOpen("Construction_PopupView")
                .WaitForUIInteraction(TutorialUITargets.ConstructionListItem)));
            var state = _Injector.GetInstance<VMStateData>();

            Popup("Settings_PopupView", PopupStates.Shown);
            Assert.Equal(UIVMOpcodeTypes.WaitForPopupToOpen, state.GetOpcodeAs<UIVMOpcodeData>().Opcode);

            Popup("Construction_PopupView", PopupStates.Shown);
            Assert.Equal(TutorialUITargets.ConstructionListItem, state.GetOpcodeAs<UIVMOpcodeDataWithUITarget>().Target);

            Popup("Construction_PopupView", PopupStates.Hiding);
            Assert.True(_Completed);
        }

        [Fact]
        public void ContinuePageWaitsForTheContinueSignal()
        {
            Assert.False(Start(new VMProgramBuilder().WaitForContinueButton().ShowText("tutorial_intro_1")));
            var state = _Injector.GetInstance<VMStateData>();

            Popup("Construction_PopupView", PopupStates.Shown);
            Assert.Equal(TutorialVMOpcodeTypes.WaitForContinueButton, state.GetOpcodeAs<TutorialVMOpcodeData>().Opcode);
            Assert.False(_Completed);

            _Injector.GetInstance<TutorialSignals.ContinueTutorial>().Dispatch();
            Assert.True(_Completed);
        }
    }
}
