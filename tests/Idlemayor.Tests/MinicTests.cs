/*
 * Tests the Minic injector through public calls only. The first test binds a ready-made value
 * before the types it depends on, then checks three things: the counts of bindings and providers,
 * that injection happens once and only on the first request, and that type bindings return shared
 * instances. The second test runs each error scenario twice through Check. The first run uses an
 * injector that throws. The second uses one that records errors, which must end up with exactly
 * that one error.
 */
using System;
using Minic.DI;
using Minic.DI.Error;
using Xunit;

namespace Idlemayor.Tests
{
    public class MinicTests
    {
        interface IService { }
        interface IServiceView { }
        class Service : IService, IServiceView { }
        class Dependency { }

        /// <summary>
        /// Counts its injections through the Dependency setter, because the getter always returns
        /// null. _Service is filled only by injection.
        /// </summary>
        class Value
        {
            public int InjectCount;
            [Inject] public Dependency Dependency { get { return null; } set { InjectCount++; } }
            [Inject] private IService _Service;
            public IService Service { get { return _Service; } }
        }

        [Fact]
        public void ValuesAreInjectedOnceOnFirstUseAndTypesAreShared()
        {
            Injector injector = new Injector(true);
            Value value = new Value();
            // The value is bound before the types it needs are bound.
            injector.AddBinding<Value>().ToValue(value);
            injector.AddBinding<IService>().ToType<Service>();
            injector.AddBinding<IServiceView>().ToType<Service>();
            injector.AddBinding<Dependency>().ToType<Dependency>();
            Assert.Equal(4, injector.BindingCount);
            Assert.Equal(3, injector.ProviderCount);
            Assert.Null(value.Service);

            Assert.Same(value, injector.GetInstance<Value>());
            Assert.Same(value, injector.GetInstance<Value>());
            // The value is injected once, and only on the first request.
            Assert.Equal(1, value.InjectCount);
            Assert.Same(injector.GetInstance<IService>(), value.Service);
            Assert.Same(value.Service, injector.GetInstance<IServiceView>());
            Assert.Same(injector.GetInstance<Dependency>(), injector.GetInstance<Dependency>());
        }

        [Fact]
        public void EachErrorIsThrownOrRecorded()
        {
            // A recording injector keeps going after the second AddBinding, so Check can count the
            // errors it recorded.
            Check(InjectionErrorType.AlreadyAddedBindingForType, i => { i.AddBinding<Dependency>().ToType<Dependency>(); i.AddBinding<Dependency>().ToType<Dependency>(); });
            // Service is already provided by the type provider created for IService, so binding
            // Service to a value adds a second provider for the same type.
            Check(InjectionErrorType.AlreadyAddedTypeWithDifferentProvider, i => { i.AddBinding<IService>().ToType<Service>(); i.AddBinding<Service>().ToValue(new Service()); });
            Check(InjectionErrorType.TypeNotAssignableToTarget, i => i.AddBinding<IService>().ToType<Dependency>());
            Check(InjectionErrorType.ValueNotAssignableToBindingType, i => i.AddBinding<IService>().ToValue(new Dependency()));
            // Value needs Dependency and IService, and only IService is bound, so exactly one
            // binding is missing.
            Check(InjectionErrorType.CanNotFindBindingForType, i => { i.AddBinding<IService>().ToType<Service>(); i.InjectInto(new Value()); });
            Check(InjectionErrorType.BindingAfterInjection, i => { i.AddBinding<Dependency>().ToType<Dependency>(); i.GetInstance<Dependency>(); i.AddBinding<IService>().ToType<Service>(); });
        }

        /// <summary>
        /// Each scenario runs on a fresh injector per mode, so errors from the throwing run cannot
        /// leak into the recorded count.
        /// </summary>
        static void Check(InjectionErrorType error, Action<Injector> act)
        {
            Assert.Equal(error, Assert.Throws<InjectionException>(() => act(new Injector(true))).Error);

            Injector recorder = new Injector(false);
            act(recorder);
            Assert.Equal(1, recorder.ErrorCount);
            Assert.Equal(error, recorder.GetError(0).Error);
        }
    }
}
