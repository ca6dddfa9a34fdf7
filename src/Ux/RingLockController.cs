/*
 * Controller for the ring lock. The view rotates the rings itself and reports a match through
 * OnMatch, which marks the view solved, plays the win sound and unlocks the current LockTrigger.
 * Listen fires GetLock with this controller as an IPuzzle and subscribes ResetPuzzle to
 * LevelStart, so every level start clears the lock, the solved mark and the rings.
 */
using Acme.Gui;
using Obneria.Components;
using Obneria.Components.Interfaces;
using Obneria.Signals;
using Obneria.Ui;
using UnityEngine;

namespace Obneria.Ux
{
    /// <summary>
    /// Ring lock. The view decides when the rings match, and this controller plays the win sound and unlocks.
    /// </summary>
    public class RingLockController : UxManager, IPuzzle
    {
        private readonly RingLock _view;

        private LockTrigger _lock;

        private readonly NavigationSignal.OnBack _onBack;
        private readonly QuestSignal.LevelStart _levelStart;
        private readonly QuestSignal.GetLock _getLock;

        public RingLockController(RingLock view, NavigationSignal.OnBack onBack, QuestSignal.LevelStart levelStart, QuestSignal.GetLock getLock) : base(view)
        {
            _view = view;
            _onBack = onBack;
            _levelStart = levelStart;
            _getLock = getLock;
        }

        public override void Listen()
        {
            _view.Listen(_view.RotateRing, OnMatch, _onBack.Fire);
            _getLock.Fire(this);
            _levelStart.Listen(ResetPuzzle);
        }

        public override void Unlisten()
        {
            _levelStart.Unlisten(ResetPuzzle);
            base.Unlisten();
        }

        /// <summary>
        /// OnMatch and ResetPuzzle both use _lock without checking it, so SetLock must have
        /// supplied a trigger before either of them runs.
        /// </summary>
        public void OnMatch()
        {
            _view.MarkSolved(true);
            _view.PlayWinSound();
            _lock.Unlock();
        }

        public void ResetPuzzle()
        {
            _lock.Reset();
            _view.MarkSolved(false);
            _view.ResetRings();
        }

        public void SetLock(LockTrigger trigger)
        {
            // Handing in the same trigger again, matched by Uid, leaves the lock and the rings as
            // they are. A first trigger, or one with a different Uid, replaces the lock and resets
            // the puzzle.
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
