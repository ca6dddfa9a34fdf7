using System;
using Acme.Utils;
using Helpers;
using UnityEngine;

namespace Widgets
{
    /// <summary>
    /// An on/off button. A tap asks its listener for the new state and shows it.
    /// </summary>
    public class ToggleButton : MonoBehaviour
    {
        [SerializeField]
        private GameObject _on;

        [SerializeField]
        private GameObject _off;

        public void Listen(Func<bool> onToggle)
        {
            gameObject.ListenClick(() => SetState(onToggle()));
        }

        public void Unlisten()
        {
            gameObject.UnlistenClick();
        }

        public void SetState(bool state)
        {
            _on.SetActive(state);
            _off.SetActive(!state);
        }
    }
}
