/*
 * Supplies one lazily created T per provider: the first GetInstance call builds it with the
 * parameterless constructor and reports it as new, and later calls return that same object. The
 * post-injection callback is only stored here.
 */
using System;

namespace Minic.DI.Provider
{
    public class NewInstanceProvider<T> : IInstanceProvider, IInstanceProviderOptions where T : new()
    {
        private object _Instance;

        public NewInstanceProvider()
        {
        }

        /// <inheritdoc />
        public Type InstanceType { get { return typeof(T); } }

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
            if (_Instance == null)
            {
                _Instance = new T();
                // Only this first call reports true; every later call gets false.
                isNew = true;
            }
            else
            {
                isNew = false;
            }
            instance = _Instance;
        }
    }
}
