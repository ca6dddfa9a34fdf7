using System;
using Acme.Utils;
using UnityEngine;

namespace Obneria.Widgets
{
    /// <summary>
    /// A level's button: its number, and a lock while the level is closed. A closed level ignores taps.
    /// </summary>
    public class LevelButton : MonoBehaviour
    {
        [SerializeField]
        private UILabel _number;

        [SerializeField]
        private GameObject _lock;

        private bool _open;

        public void Set(int number, bool open)
        {
            _number.text = number.ToString();
            _lock.SetActive(!open);
            _open = open;
        }

        public void Listen(Action onSelect)
        {
            gameObject.ListenClick(() =>
            {
                if (_open)
                {
                    onSelect();
                }
            });
        }

        public void Unlisten()
        {
            gameObject.UnlistenClick();
        }
    }
}
