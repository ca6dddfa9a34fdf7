/*
 * Runs a pin lock whose view builds the entered sequence itself and hands it to CheckQueue as a
 * string. Pin moves are passed straight back to the view. A sequence the trigger accepts marks the
 * view solved and leaves the screen, while a full-length wrong one sends an analytics error event.
 * Listen asks for the trigger and hooks ResetPuzzle to LevelStart until Unlisten.
 */
using System.Collections.Generic;
using Acme.Gui;
using Obneria.Components;
using Obneria.Components.Interfaces;
using Obneria.Signals;
using Obneria.Ui;
using UnityEngine;

namespace Obneria.Ux
{
    public class DoorLockController : UxManager, IPuzzle
    {
        private DoorLock _view;
        
        private LockTrigger _lock;
        
        private readonly NavigationSignal.OnBack _onBack;
        private readonly QuestSignal.LevelStart _levelStart;
        private readonly QuestSignal.GetLock _getLock;

        private string _currentQueue = string.Empty;
        
        public DoorLockController(DoorLock view, QuestSignal.LevelStart levelStart, QuestSignal.GetLock getLock, NavigationSignal.OnBack onBack) : 
            base(view)
        {
            _view = view;
            _levelStart = levelStart;
            _getLock = getLock;
            _onBack = onBack;
        }

        public override void Listen()
        {
            _getLock.Fire(this);
            _levelStart.Listen(ResetPuzzle);
            _view.Listen(MovePin, _onBack.Fire, CheckQueue);
        }

        public override void Unlisten()
        {
            _levelStart.Unlisten(ResetPuzzle);
            base.Unlisten();
        }

        public void CheckQueue(string queue)
        {
            // Shorter sequences that are not accepted are ignored silently; only one as long as
            // the password is reported.
            if (!_lock.CheckPassword(queue))
            {
                if (queue.Length == _lock.Password.Length)
                {
                    Debug.Log("passwordFalse");
                    // Follows the same nested path as the logged JSON: Level_number, the level
                    // number, the last entry of _listTrueAction, and DoorLock_input_password set
                    // to Error.
                    string data = "{\"Level_number\":{\"" + ActionList.Instance._numberlevel + "\":{\"" +
                                  ActionList.Instance._listTrueAction[ActionList.Instance._listTrueAction.Count - 1] +
                                  "\":{\"DoorLock_input_password\": \"Error\"}}}}";
                    Debug.Log(data);

                    Dictionary<string, System.Object> input = new Dictionary<string, System.Object>()
                    {
                        {"DoorLock_input_password", "Error"}
                    };

                    Dictionary<string, System.Object> action = new Dictionary<string, System.Object>()
                    {
                        { ActionList.Instance._listTrueAction[ActionList.Instance._listTrueAction.Count - 1], input }
                    };

                    Dictionary<string, System.Object> level = new Dictionary<string, System.Object>()
                    {
                        { ActionList.Instance._numberlevel, action }
                    };

                    Dictionary<string, System.Object> parameters = new Dictionary<string, System.Object>()
                    {
                        { "Level_number", level }
                    };

                    AnalyticsSingle.Controller.SendEvent("GAME.level.error.action", parameters);
                }
                return;
            }

            // The solved state is shown before navigating back.
            _view.MarkSolved(true);
            _onBack.Fire();
        }

        public void MovePin(int index)
        {
            _view.MovePin(index);
        }
        
        /// <summary>
        /// Restores the trigger, the solved mark and the pin positions; it runs on each LevelStart
        /// and whenever a new trigger is adopted.
        /// </summary>
        public void ResetPuzzle()
        {
            _lock.Reset();
            _view.MarkSolved(false);

            _view.ResetPins();
        }
        
        /// <summary>
        /// Only a first trigger or one with a different Uid replaces the current one and resets;
        /// the same Uid keeps the pin and solved state.
        /// </summary>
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
