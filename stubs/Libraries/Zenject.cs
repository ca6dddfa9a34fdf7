// Stand-in for Zenject: the [Inject] marker and the signal bases. NumListeners and NumHandlers both
// count the listeners; Fire calls the listeners present when it starts.
using System;
using System.Collections.Generic;

namespace Zenject
{
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Field)]
    public class InjectAttribute : Attribute
    {
    }

    public abstract class SignalBase<TListener> where TListener : Delegate
    {
        private readonly List<TListener> _listeners = new List<TListener>();

        public int NumListeners => _listeners.Count;

        public int NumHandlers => _listeners.Count;

        public void Listen(TListener listener) => _listeners.Add(listener);

        public void Unlisten(TListener listener) => _listeners.Remove(listener);

        protected TListener[] Listeners() => _listeners.ToArray();
    }

    public abstract class Signal : SignalBase<Action>
    {
        public void Fire()
        {
            foreach (var listener in Listeners())
            {
                listener();
            }
        }
    }

    public abstract class Signal<T> : SignalBase<Action<T>>
    {
        public void Fire(T value)
        {
            foreach (var listener in Listeners())
            {
                listener(value);
            }
        }
    }
}
