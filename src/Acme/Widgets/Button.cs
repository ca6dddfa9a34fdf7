using System;
using Acme.Utils;
using UnityEngine;

namespace Widgets
{
    /// <summary>
    /// A tappable button that calls its listener on each tap.
    /// </summary>
    public class Button : MonoBehaviour
    {
        public void Listen(Action onClick)
        {
            gameObject.ListenClick(onClick);
        }

        public void Unlisten()
        {
            gameObject.UnlistenClick();
        }
    }
}
