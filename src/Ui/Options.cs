/*
 * Settings screen with sound and music toggles and a back button. Set pushes stored states into
 * the toggles. Listen wires the callbacks and applies the 4:3 layout once per instance.
 */
using System;
using Acme.Gui;
using UnityEngine;
using Widgets;
using Aspect = Utils.AspectRatioUtils;
namespace Obneria.Ui
{
    public class Options : Prefab
    {
        [SerializeField] 
        private Button _back;

        [SerializeField] 
        private ToggleButton _sound;

        [SerializeField] 
        private ToggleButton _music;
        
        [SerializeField] 
        private UISprite _background;
 
        [SerializeField] 
        private UISprite _logo;

        private bool _move3x4;

        /// <summary>
        /// Takes its arguments in sound, music order, while Listen takes the music callback first.
        /// </summary>
        public void Set(bool sound, bool music)
        {
            _sound.SetState(sound);
            _music.SetState(music);
        }

        public void Listen(Func<bool> onMusic, Func<bool> onSound, Action onBack)
        {
            _music.Listen(onMusic);
            _sound.Listen(onSound);
            _back.Listen(onBack);

            SetBackTo4x3();
        }

        public override void Unlisten()
        {
            _music.Unlisten();
            _sound.Unlisten();
            _back.Unlisten();
        }

        private void SetBackTo4x3()
        {
            if (Aspect.Aspect() != Utils.Enums.AspectRatio.Ratio4x3)
            {
                return;
            }

            // Stops the relative 65-unit logo shift from repeating on later Listen calls.
            if (_move3x4) return;

            _background.transform.localScale = new Vector3(1, 0.8f, 1);
            _logo.transform.localPosition -= new Vector3(0, 65);
            _move3x4 = true;
        }
    }
}
