/*
 * A keypad view. Each digit key's tap goes to onDigit with that key's index as text, and the reset
 * key and the background each go to their own callback. The display shows whatever text it is
 * given and is emptied by Reset. PlaySound plays the sound at the given index in the inspector
 * array.
 */
using System;
using Acme.Utils;
using UnityEngine;

namespace Obneria.Ui.Codelock
{
    /// <summary>
    /// Keypad with ten digit keys, a reset key and a display. Sounds: 0 key, 1 error, 2 unlocked.
    /// </summary>
    public class CodelockBase : Acme.Gui.Prefab
    {
        [SerializeField]
        private GameObject[] _digits;

        [SerializeField]
        private GameObject _reset;

        [SerializeField]
        private GameObject _background;

        [SerializeField]
        private UILabel _display;

        [SerializeField]
        private QuestSound[] _sounds;

        #region Public

        public void Listen(Action<string> onDigit, Action onReset, Action onBack)
        {
            for (var i = 0; i < _digits.Length; i++)
            {
                // Keys send their position in _digits, so the inspector order decides which digit
                // each key enters: the key at index 3 sends "3".
                _digits[i].ListenClick(onDigit, i.ToString());
            }
            _reset.ListenClick(onReset);
            _background.ListenClick(onBack);
        }

        public override void Unlisten()
        {
            foreach (var digit in _digits)
            {
                digit.UnlistenClick();
            }
            _reset.UnlistenClick();
            _background.UnlistenClick();
        }

        public void SetQueue(string text)
        {
            _display.text = text;
        }

        public void Reset()
        {
            _display.text = string.Empty;
        }

        public void PlaySound(int index)
        {
            _sounds[index].PlaySound();
        }

        #endregion
    }
}
