/*
 * Runs a wire-matching lock with four colours, each with a hole, an off wire, an on wire and a
 * selection highlight. Clicks on a hole or an off wire report its WireColor to the caller. The
 * caller drives the display back through SelectWire, EnableWire and ResetWires, and plays the
 * sounds. EnableWire moves a colour from off to on, and ResetWires moves every colour back.
 * SelectWire leaves only the chosen highlight active.
 */
using System;
using Acme.Utils;
using Helpers;
using UnityEngine;

namespace Obneria.Ui
{
    public class WiresLock : Acme.Gui.Prefab
    {
        [SerializeField] 
        private GameObject _background;

        [Header("Holes")] 
        [SerializeField] 
        private GameObject _redHole;
        
        [SerializeField] 
        private GameObject _blueHole;
        
        [SerializeField] 
        private GameObject _greenHole;
        
        [SerializeField] 
        private GameObject _yellowHole;
        
        [Header("Off Wires")]
        [SerializeField] 
        private GameObject _redWire;
        
        [SerializeField] 
        private GameObject _blueWire;
        
        [SerializeField] 
        private GameObject _greenWire;
        
        [SerializeField] 
        private GameObject _yellowWire;
        
        [Header("On Wires")]
        [SerializeField] 
        private GameObject _redWireOn;
        
        [SerializeField] 
        private GameObject _blueWireOn;
        
        [SerializeField] 
        private GameObject _greenWireOn;
        
        [SerializeField] 
        private GameObject _yellowWireOn;
        
        [Header("Select Wires")]
        [SerializeField] 
        private GameObject _redWireSelect;
        
        [SerializeField] 
        private GameObject _blueWireSelect;
        
        [SerializeField] 
        private GameObject _greenWireSelect;
        
        [SerializeField] 
        private GameObject _yellowWireSelect;

        [Header("Sounds")]
        [SerializeField]
        private QuestSound _wiresOn;
        
        [SerializeField]
        private QuestSound _win;

        /// <summary>
        /// The four holes and the four off wires each pass their own colour; the on wires and the
        /// highlights get no click listener.
        /// </summary>
        public void Listen(Action<WireColor> onHole, Action<WireColor> onWire, Action onBack)
        {
            _redHole.ListenClick(onHole, WireColor.Red);
            _blueHole.ListenClick(onHole, WireColor.Blue);
            _greenHole.ListenClick(onHole, WireColor.Green);
            _yellowHole.ListenClick(onHole, WireColor.Yellow);

            _redWire.ListenClick(onWire, WireColor.Red);
            _blueWire.ListenClick(onWire, WireColor.Blue);
            _greenWire.ListenClick(onWire, WireColor.Green);
            _yellowWire.ListenClick(onWire, WireColor.Yellow);
            
            _background.ListenClick(onBack);
        }

        /// <summary>
        /// Mirrors Listen, detaching all nine click targets.
        /// </summary>
        public override void Unlisten()
        {
            _redHole.UnlistenClick();
            _blueHole.UnlistenClick();
            _greenHole.UnlistenClick();
            _yellowHole.UnlistenClick();
            
            _redWire.UnlistenClick();
            _blueWire.UnlistenClick();
            _greenWire.UnlistenClick();
            _yellowWire.UnlistenClick();
            
            _background.UnlistenClick();
        }
        
        /// <summary>
        /// Hiding the off wire also takes it out of clicks, since inactive objects receive none,
        /// and the highlight of that colour is cleared as well.
        /// </summary>
        public void EnableWire(WireColor color)
        {
            switch (color)
            {
                // Every colour case runs the same three steps in the same order: hide the off
                // wire, show the on wire, clear the highlight.
                case WireColor.Red:
                    _redWire.Deactivate();
                    _redWireOn.Activate();
                    _redWireSelect.Deactivate();
                    break;
                case WireColor.Blue:
                    _blueWire.Deactivate();
                    _blueWireOn.Activate();
                    _blueWireSelect.Deactivate();
                    break;
                case WireColor.Green:
                    _greenWire.Deactivate();
                    _greenWireOn.Activate();
                    _greenWireSelect.Deactivate();
                    break;
                case WireColor.Yellow:
                    _yellowWire.Deactivate();
                    _yellowWireOn.Activate();
                    _yellowWireSelect.Deactivate();
                    break;
                // None is a no-op here and in SelectWire, and any value outside the enum throws.
                case WireColor.None:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(color), color, null);
            }
        }

        /// <summary>
        /// Returns every wire to off but leaves the selection highlights as they are.
        /// </summary>
        public void ResetWires()
        {
            _redWire.Activate();
            _redWireOn.Deactivate();
            
            _blueWire.Activate();
            _blueWireOn.Deactivate();
            
            _greenWire.Activate();
            _greenWireOn.Deactivate();
            
            _yellowWire.Activate();
            _yellowWireOn.Deactivate();
        }
        
        /// <summary>
        /// Shows the chosen colour's highlight and hides the other three, so one call replaces any
        /// earlier selection; None leaves the current highlight in place.
        /// </summary>
        public void SelectWire(WireColor color)
        {
            switch (color)
            {
                case WireColor.Red:
                    _redWireSelect.Activate();
                    _blueWireSelect.Deactivate();
                    _greenWireSelect.Deactivate();
                    _yellowWireSelect.Deactivate();
                    Debug.Log("Red");
                    break;
                case WireColor.Blue:
                    _blueWireSelect.Activate();
                    _greenWireSelect.Deactivate();
                    _yellowWireSelect.Deactivate();
                    _redWireSelect.Deactivate();
                    Debug.Log("Blue");
                    break;
                case WireColor.Green:
                    _greenWireSelect.Activate();
                    _blueWireSelect.Deactivate();
                    _yellowWireSelect.Deactivate();
                    _redWireSelect.Deactivate();
                    Debug.Log("green");
                    break;
                case WireColor.Yellow:
                    _yellowWireSelect.Activate();
                    _blueWireSelect.Deactivate();
                    _redWireSelect.Deactivate();
                    _greenWireSelect.Deactivate();
                    Debug.Log("Yellow");
                    break;
                case WireColor.None:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(color), color, null);
            }
        }

        /// <summary>
        /// None is the default value 0, so an unset WireColor falls into the no-op cases.
        /// </summary>
        public enum WireColor
        {
            None,
            Red,
            Blue, 
            Green,
            Yellow
        }
        
        /// <summary>
        /// Sound playback is left to the caller and is not part of EnableWire or ResetWires.
        /// </summary>
        public void PlayWinSound()
        {
            _win.PlaySound();
        }

        /// <summary>
        /// Also left to the caller; nothing in this class plays it when a wire is enabled.
        /// </summary>
        public void PlayWiresSound()
        {
            _wiresOn.PlaySound();
        }
    }
}
