/*
 * Runs a compass lock where the player moves a ball between neighbouring compass points and the
 * last moves spell the code. Each accepted move appends the point's character to a sliding window
 * the length of the trigger's password, animates the ball and blocks input until the view calls
 * SetReady. A window the trigger rejects at full length sends an analytics error event. An
 * accepted window plays the win sound, and the next SetReady leaves the screen.
 */
using System.Collections.Generic;
using Acme.Gui;
using Obneria.Components;
using Obneria.Components.Interfaces;
using Obneria.Signals;
using Obneria.Ui;
using Obneria.Ui.Codelock;
using UnityEngine;

namespace Obneria.Ux
{
    public class CompassLockController : UxManager,IPuzzle
    {
        private readonly CompassLock _view;
        private LockTrigger _lock;
        
        private readonly NavigationSignal.OnBack _onBack;
        private readonly QuestSignal.LevelStart _levelStart;
        private readonly QuestSignal.GetLock _getLock;

        private CompassPoint _currentPoint;
        
        private string _currentCode = string.Empty;
        
        /// <summary>
        /// Starts true so the first move is accepted; it is cleared on each move and restored by
        /// SetReady.
        /// </summary>
        private bool _ready = true;

        public CompassLockController(CompassLock view, NavigationSignal.OnBack onBack, QuestSignal.LevelStart levelStart, QuestSignal.GetLock getLock) : base(view)
        {
            _view = view;
            _onBack = onBack;
            _levelStart = levelStart;
            _getLock = getLock;
        }

        public override void Listen()
        {
            _getLock.Fire(this);
            _levelStart.Listen(ResetPuzzle);
            _view.Listen(OnPoint,_onBack.Fire, SetReady);
        }

        public override void Unlisten()
        {
            _levelStart.Unlisten(ResetPuzzle);
            base.Unlisten();
        }

        public void OnPoint(CompassPoint point)
        {
            // Falls back to the view's start point when no point has been recorded yet.
            if (_currentPoint == null)
            {
                _currentPoint = _view.StartPoint;
            }
            // Moves are ignored once the lock is solved, when the target point is not adjacent, or
            // while the previous move is still pending.
            if (_lock.Solved || !_currentPoint.IsNeighbour(point) || !_ready)
            {
                return;
            }
            _ready = false;
            AddDirection(point);
            _view.MoveBall(point.transform.localPosition, 0.5f);
            // _currentPoint advances as soon as the move starts, so the next neighbour test uses
            // the target point.
            _currentPoint = point;
            if (!_lock.CheckPassword(_currentCode))
            {
                // Once the window is full, every rejected move sends this event, not only the
                // first one.
                if (_currentCode.Length == _lock.Password.Length)
                {
                    Debug.Log("passwordFalse");
                    string data = "{\"Level_number\":{\"" + ActionList.Instance._numberlevel + "\":{\"" +
                                  ActionList.Instance._listTrueAction[ActionList.Instance._listTrueAction.Count - 1] +
                                  "\":{\"Compass_input_password\": \"Error\"}}}}";
                    Debug.Log(data);

                    Dictionary<string, System.Object> input = new Dictionary<string, System.Object>()
                    {
                        {"Compass_input_password", "Error"}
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
            _view.PlayWinSound();
        }
        
        public void AddDirection(CompassPoint point)
        {
            string nextSymbol = point.Character;
            if (_lock.Solved)
            {
                return;
            }
            // Keeps only the last Password.Length moves. With password "NESW" and code "NESE",
            // adding "W" drops the leading "N" to give "ESEW".
            if (_currentCode.Length >= _lock.Password.Length)
            {
                _currentCode = _currentCode.Remove(0, 1);
            }
            
            _currentCode += nextSymbol;
        }
        
        public void SetReady()
        {
            // After a winning move this fires back, so the screen closes the next time the view
            // calls SetReady.
            if (_lock.Solved)
            {
                _onBack.Fire();
            }
            
            _ready = true;
        }
        
        /// <summary>
        /// Also runs on LevelStart; it needs a trigger from SetLock.
        /// </summary>
        public void ResetPuzzle()
        {
            _lock.Reset();
            _currentCode = string.Empty;
            _currentPoint = _view.StartPoint;
            _view.ResetBall();
        }

        /// <summary>
        /// A new trigger resets the puzzle; the same one keeps its state.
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
