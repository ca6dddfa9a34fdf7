/*
 * Pause screen with sound and music toggles, a back button and a menu button. Listen wires each of
 * them to a callback and Unlisten detaches them. Set loads the toggle states, and Listen also
 * adapts the layout for 4:3 screens.
 */
using System;
using Acme.Gui;
using UnityEngine;
using Widgets;
using Aspect = Utils.AspectRatioUtils;
namespace Obneria.Ui
{
    public class Pause : Prefab
    {
        [SerializeField] 
        private Button _back;

        [SerializeField] 
        private Button _menu;

        [SerializeField] 
        private ToggleButton _sound;

        [SerializeField] 
        private ToggleButton _music;
        
        [SerializeField]
        private UISprite _logo;

        [SerializeField]
        private UISprite _background;
        
        private bool _move3x4;
        
        public void Set(bool sound, bool music)
        {
            _sound.SetState(sound);
            _music.SetState(music);
        }

        /// <summary>
        /// onMusic and onSound go to the music and sound toggles in that order, unlike Set, which
        /// takes sound first.
        /// </summary>
        public void Listen(Func<bool> onMusic, Func<bool> onSound, Action onBack, Action onMenu)
        {
            _music.Listen(onMusic);
            _sound.Listen(onSound);
            _back.Listen(onBack);
            _menu.Listen(onMenu);
            
            SetBackTo4x3();
        }

        public override void Unlisten()
        {
            _music.Unlisten();
            _sound.Unlisten();
            _back.Unlisten();
            _menu.Unlisten();
        }
        
        /// <summary>
        /// On 4:3 screens it scales the background and lowers the logo. It runs at most once per
        /// instance.
        /// </summary>
        private void SetBackTo4x3()
        {
            if (Aspect.Aspect() != Utils.Enums.AspectRatio.Ratio4x3)
            {
                return;
            }

            // The logo shift uses -=, so without this flag each Listen call would lower the logo
            // another 65 units.
            if (_move3x4) return;

            _background.transform.localScale = new Vector3(1, 0.8f, 1);
            _logo.transform.localPosition -= new Vector3(0, 65);
            _move3x4 = true;
        }
    }
}
