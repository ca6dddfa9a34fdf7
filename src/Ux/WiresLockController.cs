/*
 * Controller for the wire lock. OnWire remembers the last tapped colour, and OnHole connects a
 * wire only when the hole's colour matches it, adding that colour to a set. When the set holds
 * four colours, the win sound plays and the LockTrigger unlocks. Once the lock is solved, both
 * handlers ignore taps. Listen fires GetLock with this controller and subscribes ResetPuzzle to
 * LevelStart. SetLock resets the puzzle for a new trigger or one with a different Uid.
 */
using System.Collections.Generic;
using Acme.Gui;
using Obneria.Components;
using Obneria.Components.Interfaces;
using Obneria.Signals;
using Obneria.Ui;
using WireColor = Obneria.Ui.WiresLock.WireColor;

namespace Obneria.Ux
{
    /// <summary>
    /// Wire lock. A tapped wire is selected, and tapping the hole of its colour connects it. Four
    /// connected wires unlock it.
    /// </summary>
    public class WiresLockController : UxManager, IPuzzle
    {
        private readonly WiresLock _view;

        private LockTrigger _lock;

        private readonly NavigationSignal.OnBack _onBack;
        private readonly QuestSignal.LevelStart _levelStart;
        private readonly QuestSignal.GetLock _getLock;

        /// <summary>
        /// Because this is a set, connecting the same colour again does not raise the count toward
        /// four.
        /// </summary>
        private readonly HashSet<WireColor> _connected = new HashSet<WireColor>();
        private WireColor _selected;

        public WiresLockController(WiresLock view, NavigationSignal.OnBack onBack, QuestSignal.LevelStart levelStart, QuestSignal.GetLock getLock) : base(view)
        {
            _view = view;
            _onBack = onBack;
            _levelStart = levelStart;
            _getLock = getLock;
        }

        public override void Listen()
        {
            _view.Listen(OnHole, OnWire, _onBack.Fire);
            _getLock.Fire(this);
            _levelStart.Listen(ResetPuzzle);
        }

        public override void Unlisten()
        {
            _levelStart.Unlisten(ResetPuzzle);
            base.Unlisten();
        }

        public void OnWire(WireColor color)
        {
            if (_lock.Solved)
            {
                return;
            }
            _selected = color;
            _view.SelectWire(color);
        }

        public void OnHole(WireColor color)
        {
            // A hole whose colour differs from the selected wire is ignored, and the selection is
            // kept.
            if (_lock.Solved || color != _selected)
            {
                return;
            }
            _selected = WireColor.None;
            _connected.Add(color);
            _view.EnableWire(color);
            _view.PlayWiresSound();
            // The count is checked after each connection. With red, green and blue connected, a
            // fourth colour brings it to 4 and unlocks the lock, while reconnecting red keeps it
            // at 3.
            if (_connected.Count == 4)
            {
                _view.PlayWinSound();
                _lock.Unlock();
            }
        }

        public void ResetPuzzle()
        {
            _lock.Reset();
            _connected.Clear();
            _selected = WireColor.None;
            _view.ResetWires();
        }

        public void SetLock(LockTrigger trigger)
        {
            if (_lock == null)
            {
                _lock = trigger;
                ResetPuzzle();
            }
            else if (_lock.Uid != trigger.Uid)
            {
                _lock = trigger;
                ResetPuzzle();
            }
        }
    }
}
