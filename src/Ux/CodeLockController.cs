/*
 * Handles a digit-entry code lock whose password and solved state live in a LockTrigger. Each key
 * press appends to _currentCode. A full-length wrong entry is reported to analytics, shown as
 * "Error" and cleared, and an entry the trigger accepts shows "Unlocked". Listen asks for the
 * trigger only while none is held, and it hooks ResetPuzzle to LevelStart until Unlisten.
 */
using System.Collections.Generic;
using Acme.Gui;
using Obneria.Components;
using Obneria.Components.Interfaces;
using Obneria.Signals;
using Obneria.Ui.Codelock;
using UnityEngine;
using Zenject;

namespace Obneria.Ux
{
    public class CodeLockController : UxManager, IPuzzle
    {

        private readonly CodelockBase _view;
        
        private LockTrigger _lock;
        
        private string _currentCode = string.Empty;
        
        private readonly NavigationSignal.OnBack _onBack;
        private readonly QuestSignal.GetLock _getLock;
        private readonly QuestSignal.LevelStart _levelStart;

        [Inject]
        public CodeLockController(CodelockBase view, NavigationSignal.OnBack onBack,QuestSignal.GetLock getLock, QuestSignal.LevelStart levelStart) : base(view)
        {
            _onBack = onBack;
            _getLock = getLock;
            _levelStart = levelStart;
            
            _view = view;
        }

        public override void Listen()
        {
            if (_lock == null)
            {
                _getLock.Fire(this);
            }

            _levelStart.Listen(ResetPuzzle);
            _view.Listen(Act,ResetCode,_onBack.Fire);
        }

        public override void Unlisten()
        {
            _levelStart.Unlisten(ResetPuzzle);
            base.Unlisten();
        }

        /// <summary>
        /// This is the user-pressed clear. It is ignored once the trigger is solved, and unlike
        /// ResetPuzzle it leaves the trigger itself alone.
        /// </summary>
        public void ResetCode()
        {
            if (_lock.Solved)
            {
                return;
            }
            _view.PlaySound(0);
            _currentCode = string.Empty;
            _view.Reset();
        }

        public void ResetPuzzle()
        {
            _lock.Reset();
            _currentCode = string.Empty;
            _view.Reset();
        }

        /// <summary>
        /// Always adopts the given trigger and resets, even when it is the one already held.
        /// </summary>
        public void SetLock(LockTrigger trigger)
        {
            _lock = trigger;
            ResetPuzzle();
        }
        
        /// <summary>
        /// Sound 0 is the key click; AddDigit uses 1 for a wrong code and 2 for success.
        /// </summary>
        public void Act(string digit)
        {
            if (_lock.Solved)
            {
                return;
            }
            _view.PlaySound(0);
            AddDigit(digit);
        }

        public void AddDigit(string digit)
        {
            _currentCode += digit;
            // Example with password "123": "1" and "12" are echoed, but "124" reaches length 3
            // without matching, so the error branch runs and the entry starts over.
            if (_currentCode.Length == _lock.Password.Length && _currentCode != _lock.Password)
            {
                // The same event is logged as a JSON string and sent as nested dictionaries:
                // Level_number, then the level number, then the last entry of _listTrueAction,
                // then Input_password set to Error.
                string data = "{\"Level_number\":{\""+ActionList.Instance._numberlevel+"\":{\""+ActionList.Instance._listTrueAction[ActionList.Instance._listTrueAction.Count-1]+"\":{\"Input_password\": \"Error\"}}}}";
                Debug.Log(data);
                
                Dictionary<string, System.Object> input = new Dictionary<string, System.Object>()
                {
                    {"Input_password", "Error"}
                };
            
                Dictionary<string, System.Object> action = new Dictionary<string, System.Object>()
                {
                    {ActionList.Instance._listTrueAction[ActionList.Instance._listTrueAction.Count-1], input}
                };
            
                Dictionary<string, System.Object> level = new Dictionary<string, System.Object>()
                {
                    {ActionList.Instance._numberlevel, action}
                };
                
                Dictionary<string, System.Object> parameters = new Dictionary<string, System.Object>()
                {
                    {"Level_number", level}
                };
                
                AnalyticsSingle.Controller.SendEvent("GAME.level.error.action", parameters);
                
                _view.SetQueue("Error");
                _view.PlaySound(1);
                _currentCode = string.Empty;

            }
            else
            {
                _view.SetQueue(_currentCode);
            }
            
            D.Log("currentQueue", _currentCode);
            D.Log("currentPass", _lock.Password);

            // The trigger's CheckPassword decides success; after an error it is called with the
            // emptied code.
            if (!_lock.CheckPassword(_currentCode))
            {
                return;
            }
            
            _view.PlaySound(2);
            _view.SetQueue("Unlocked");
        }
    }
}
