using System;
using UnityEngine;

namespace Acme.Utils
{
    /// <summary>
    /// Binds taps on an object through NGUI's event listener. Binding again replaces the previous callback.
    /// </summary>
    public static class ClickExtensions
    {
        public static void ListenClick(this GameObject target, Action onClick)
        {
            UIEventListener.Get(target).onClick = _ => onClick();
        }

        public static void ListenClick<T>(this GameObject target, Action<T> onClick, T value)
        {
            target.ListenClick(() => onClick(value));
        }

        public static void UnlistenClick(this GameObject target)
        {
            UIEventListener.Get(target).onClick = null;
        }
    }
}
