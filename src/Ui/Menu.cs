/*
 * Main menu. It routes the play, levels and settings buttons to callbacks. On 4:3 screens it
 * squashes the background and lowers the logo.
 */
using System;
using Acme.Gui;
using UnityEngine;
using Widgets;
using Aspect = Utils.AspectRatioUtils;

namespace Obneria.Ui
{
    public sealed class Menu : Prefab
    {
        [SerializeField]
        private Button _play;

        [SerializeField] 
        private Button _levels;

        [SerializeField] 
        private Button _settings;

        [SerializeField]
        private UISprite _logo;

        [SerializeField]
        private UISprite _background;

        private bool _move3x4;

        public void Listen(Action onPlay, Action onLevels, Action onSettings)
        {
            _play.Listen(onPlay);
            _settings.Listen(onSettings);
            _levels.Listen(onLevels);

            SetBackTo4x3();
        }

        public override void Unlisten()
        {
            _play.Unlisten();
            _settings.Unlisten();
            _levels.Unlisten();
        }      
        
        private void SetBackTo4x3()
        {
            if (Aspect.Aspect() != Utils.Enums.AspectRatio.Ratio4x3)
            {
                return;
            }

            // Listen can run many times and the logo shift is relative, so the flag limits it to
            // one 60-unit move per instance.
            if (_move3x4) return;

            // Only y is scaled, to 0.8, and this assignment is absolute, so repeating it would
            // change nothing.
            _background.transform.localScale = new Vector3(1, 0.8f, 1);
            _logo.transform.localPosition -= new Vector3(0, 60);
            _move3x4 = true;
        }
    }
}
