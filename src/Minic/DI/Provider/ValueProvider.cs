using System;

namespace Minic.DI.Provider
{
    /// <summary>
    /// Provides one given value. isNew is true only on the first request, so the value is injected
    /// once, on first use, rather than when it is bound.
    /// </summary>
    public class ValueProvider : IInstanceProvider
    {
        private bool _Provided;

        public ValueProvider(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }

        /// <inheritdoc />
        public Type InstanceType { get { return Value.GetType(); } }

        /// <inheritdoc />
        public Action<object> PostInjectionCallback { get; private set; }

        /// <inheritdoc />
        public void SetPostInjectionCallback(Action<object> postInjectionCallback)
        {
            PostInjectionCallback = postInjectionCallback;
        }

        /// <inheritdoc />
        public void GetInstance(out object instance, out bool isNew)
        {
            isNew = !_Provided;
            _Provided = true;
            instance = Value;
        }
    }
}
