/*
 * Tests the MVC layer on a context started the way the game starts one. StartContext resets
 * StandInHost, creates a TestContextView on a new GameObject, and calls InitContext then
 * StartContext through Begin. TestContext.InitBindings binds Ping to two commands, binds the
 * shared Log value, and maps TestView to TestMediator. The commands and the mediator all write to
 * that one Log, so each test compares the order of its lines. TestContext also exposes the
 * protected injector and signal binder, so tests can look up instances and attempt extra bindings
 * after start.
 */
using System.Collections.Generic;
using Minic.DI;
using Ralviria.Unity.MVC.Context;
using Ralviria.Unity.MVC.Error;
using Ralviria.Unity.MVC.Mediation;
using Ralviria.Unity.MVC.Signaling;
using UnityEngine;
using Xunit;

namespace Idlemayor.Tests
{
    public class MvcTests
    {
        public class Log
        {
            /// <summary>
            /// Shared record of everything commands, mediators and listeners do. Tests assert on
            /// its order.
            /// </summary>
            public readonly List<string> Lines = new List<string>();
        }

        public class Ping : Signal<string, int>
        {
            public class Command : CommandBase { }
        }

        /// <summary>
        /// Its two parameters match Ping's string and int. Dispatch("a", 1) adds "first a1".
        /// </summary>
        public class FirstCommand : Ping.Command
        {
            [Inject] private Log _Log;

            protected override void ExecuteMethod(string text, int number)
            {
                _Log.Lines.Add("first " + text + number);
            }
        }

        public class SecondCommand : Ping.Command
        {
            [Inject] private Log _Log;

            protected override void ExecuteMethod(string text, int number)
            {
                _Log.Lines.Add("second " + text + number);
            }
        }

        public class TestView : ViewBase { }
        public class UnboundView : ViewBase { }

        /// <summary>
        /// Both fields are injected when the mediator is attached to an instantiated TestView.
        /// OnRegister therefore already sees the view's GameObject name.
        /// </summary>
        public class TestMediator : MediatorBase
        {
            [Inject] private TestView _View;
            [Inject] private Log _Log;

            public TestView View { get { return _View; } }

            public override void OnRegister() { _Log.Lines.Add("register " + _View.gameObject.name); }
            public override void OnRemove() { _Log.Lines.Add("remove"); }
        }

        public class TestContextView : MVCContextView
        {
            /// <summary>
            /// InitContext must come before StartContext, because the bindings made in InitBindings
            /// have to exist before the context starts.
            /// </summary>
            public void Begin(MVCContext context)
            {
                InitContext(context);
                StartContext();
            }
        }

        public class TestContext : MVCContext
        {
            public readonly Log Log = new Log();

            public TestContext(MVCContextView contextView, bool throwInjectionErrors) : base(contextView, throwInjectionErrors) { }

            /// <summary>
            /// Gives tests the protected _Injector and _SignalCommandBinder of MVCContext, so they
            /// can fetch instances and bind after start.
            /// </summary>
            public IInjector Injector { get { return _Injector; } }
            public SignalCommandBinder SignalCommandBinder { get { return _SignalCommandBinder; } }

            protected override void InitBindings()
            {
                // The commands need Log, which is bound after them.
                _SignalCommandBinder.BindSignal<Ping, Ping.Command>().ToCommand<FirstCommand>();
                // Log is a ready-made value, so commands and the test read the same Lines list.
                _Injector.AddBinding<Log>().ToValue(Log);
                _MediationBinder.BindView<TestView>().ToMediator<TestMediator>();
                // Bound again, as the game binds PopupStateChanged twice: the command is added to the chain.
                _SignalCommandBinder.BindSignal<Ping, Ping.Command>().ToCommand<SecondCommand>();
            }
        }

        static TestContext StartContext(bool throwErrors)
        {
            // Resets StandInHost before any GameObject of this test is created.
            StandInHost.Reset();
            TestContextView contextView = new GameObject("Context").AddComponent<TestContextView>();
            TestContext context = new TestContext(contextView, throwErrors);
            contextView.Begin(context);
            return context;
        }

        [Fact]
        public void DispatchRunsCommandsInBoundOrderThenListeners()
        {
            TestContext context = StartContext(true);
            Ping ping = context.Injector.GetInstance<Ping>();
            System.Action<string, int> listener = (text, number) => context.Log.Lines.Add("listener " + text + number);
            ping.AddListener(listener);

            ping.Dispatch("a", 1);
            ping.RemoveListener(listener);
            // The second removal of a listener that is already gone must not throw, even in a
            // throwing context.
            ping.RemoveListener(listener);
            ping.Dispatch("b", 2);

            // Each dispatch runs the commands in the order they were bound, then the listeners.
            // "b2" has no listener line because the listener was removed.
            Assert.Equal(new[] { "first a1", "second a1", "listener a1", "first b2", "second b2" }, context.Log.Lines);
        }

        [Fact]
        public void InstantiatedViewGetsItsMediatorUntilDestroyed()
        {
            TestContext context = StartContext(true);
            GameObject prefab = new GameObject("View");
            prefab.AddComponent<TestView>();
            // The prefab itself has no mediator. It is only added when an instance appears under
            // the context view.
            Assert.Null(prefab.GetComponent<TestMediator>());

            GameObject instance = Object.Instantiate(prefab, context.ContextView.transform);
            TestMediator mediator = instance.GetComponent<TestMediator>();
            Assert.Same(instance.GetComponent<TestView>(), mediator.View);
            // Unity names the instance "View(Clone)", and OnRegister logs that name as soon as
            // Instantiate returns.
            Assert.Equal(new[] { "register View(Clone)" }, context.Log.Lines);

            Object.Destroy(instance);
            // Object.Destroy takes effect at the end of a frame, so OnRemove logs only after a
            // frame has run.
            StandInHost.RunFrame(0.1f);
            Assert.Equal(new[] { "register View(Clone)", "remove" }, context.Log.Lines);
        }

        [Fact]
        public void MvcErrorsAreThrownOrRecorded()
        {
            TestContext thrower = StartContext(true);
            // InitBindings bound Ping twice without error because it added SecondCommand.
            // Repeating FirstCommand is what gets rejected here.
            MVCException exception = Assert.Throws<MVCException>(() => thrower.SignalCommandBinder.BindSignal<Ping, Ping.Command>().ToCommand<FirstCommand>());
            Assert.Equal(MVCErrorType.SignalAlreadyBinded, exception.Error);

            TestContext recorder = StartContext(false);
            recorder.SignalCommandBinder.BindSignal<Ping, Ping.Command>().ToCommand<FirstCommand>();
            GameObject prefab = new GameObject("Unbound");
            prefab.AddComponent<UnboundView>();
            Object.Instantiate(prefab, recorder.ContextView.transform);
            // The recording context keeps both errors in order: first the repeated command, then
            // the view with no mediation binding.
            Assert.Equal(2, recorder.ErrorCount);
            Assert.Equal(MVCErrorType.SignalAlreadyBinded, recorder.GetError(0).Error);
            Assert.Equal(MVCErrorType.CanNotFindMediationBindingForViewType, recorder.GetError(1).Error);
        }
    }
}
