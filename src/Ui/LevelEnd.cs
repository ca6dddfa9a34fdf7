/*
 * End-of-level screen that routes its continue and menu buttons to the given callbacks; Unlisten
 * detaches both.
 */
using System;
using Acme.Gui;
using UnityEngine;
using Widgets;

namespace Obneria.Ui
{
    public class LevelEnd : Prefab
    {
        [SerializeField] 
        private Button _continue;

        [SerializeField] 
        private Button _menu;

        public void Listen(Action onContinue, Action onMenu)
        {
            _continue.Listen(onContinue);
            _menu.Listen(onMenu);
        }

        public override void Unlisten()
        {
            _continue.Unlisten();
            _menu.Unlisten();
        }
    }
}
