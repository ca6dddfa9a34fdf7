/*
 * Tips dialog with two screens, one to request a tip and one to show it, plus a no-internet
 * overlay. ShowTip switches to the text screen and fills it. Reset switches back and clears the
 * text. ShowNoInet toggles the overlay on its own, apart from the two screens. Listen routes the
 * get, close and no-internet buttons to callbacks.
 */
using System;
using Acme.Gui;
using Helpers;
using UnityEngine;
using Widgets;

namespace Obneria.Ui
{
    public class Tips : Prefab
    {
        [Header("Screens")] [SerializeField] 
        private GameObject _getTipsObject;

        [SerializeField] 
        private GameObject _tipTextObject;

        [SerializeField] 
        private GameObject _noInet;
        
        [Header("Buttons")] [SerializeField] 
        private PushButton _getTip;
        
        [SerializeField] 
        private PushButton _closeButton;
        
        [SerializeField] 
        private PushButton _noInetButton;

        [Header("Text fields")] [SerializeField]
        private UILabel _tipText;
        
        [SerializeField]
        private UILabel _getTipText;

        /// <summary>
        /// Only routes button clicks; which screen is shown is left to ShowTip, Reset and
        /// ShowNoInet.
        /// </summary>
        public void Listen(Action onGet, Action onClose, Action onNoInet)
        {
            _getTip.Listen(onGet);
            _closeButton.Listen(onClose);
            _noInetButton.Listen(onNoInet);
        }

        public override void Unlisten()
        {
            _getTip.Unlisten();
            _closeButton.Unlisten();
            _noInetButton.Unlisten();
        }

        public void SetGetTipText(string text)
        {
            _getTipText.text = text;
        }

        public void ShowTip(string text)
        {
            _tipTextObject.Activate();
            _getTipsObject.Deactivate();
            _tipText.text = text;
        }

        public void Reset()
        {
            _tipTextObject.Deactivate();
            _getTipsObject.Activate();
            _tipText.text = string.Empty;
        }

        public void ShowNoInet(bool active)
        {
            _noInet.SetActive(active);
        }
    }
}
