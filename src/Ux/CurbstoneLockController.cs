/*
 * Runs a code lock whose entry is a sliding window of the last Password.Length digits, so the code
 * can appear anywhere in a longer sequence. Digits are echoed to the view. A full-length window
 * the trigger rejects sends an analytics error event, and an accepted one shows "Unlocked". The
 * trigger comes from GetLock on the first Listen, and LevelStart resets the puzzle once per
 * subscription.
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
    public class CurbstoneLockController : UxManager, IPuzzle
    {
        private readonly CodelockBase _view;
        private LockTrigger _lock;
        
        private string _currentCode = string.Empty;
        private string _code;

        private readonly NavigationSignal.OnBack _onBack;
        private readonly QuestSignal.LevelStart _levelStart;
        private readonly QuestSignal.GetLock _getLock;
        
        [Inject]
        public CurbstoneLockController(CodelockBase view, NavigationSignal.OnBack onBack,QuestSignal.LevelStart levelStart, QuestSignal.GetLock getLock) :
            base(view)
        {
            _onBack = onBack;
            _levelStart = levelStart;
            _getLock = getLock;
            _view = view;
        }
        
        public override void Listen()
        {
            D.Log("ListenCurbstone");
            if (_lock == null)
            {
                _getLock.Fire(this);
            }
            
            // Subscribes only while the signal reports no handlers, so repeated Listen calls don't
            // stack ResetPuzzle.
            if (_levelStart.NumHandlers == 0)
            {
                _levelStart.Listen(ResetPuzzle);
            }
            
            _view.Listen(AddDigit, ResetCode,_onBack.Fire);
        }
        

        /// <summary>
        /// This is the clear button; it is ignored once the lock is solved and leaves the trigger
        /// as it is.
        /// </summary>
        public void ResetCode()
        {
            if (_lock.Solved)
            {
                return;
            }
            _currentCode = string.Empty;
            _view.Reset();
        }

        public void ResetPuzzle()
        {
            _lock.Reset();
            _currentCode = string.Empty;
            _view.Reset();
            // Drops its own subscription, so a later LevelStart does not reset again unless Listen
            // has subscribed anew.
            if (_levelStart.NumListeners > 0)
            {
                _levelStart.Unlisten(ResetPuzzle);
            }
        }
        
        /// <summary>
        /// Adopts a first or different trigger but, unlike the other locks here, does not reset it
        /// or the view.
        /// </summary>
        public void SetLock(LockTrigger trigger)
        {
            if (_lock == null)
            {
                _lock = trigger;
            }
            else if (_lock.Uid != trigger.Uid)
            {
                _lock = trigger;
            }
        }
        
        public void AddDigit(string digit)
        {
            if (_lock.Solved)
            {
                return;
            }
            
            // Window step example: with password "1234" and entry "5123", the leading "5" is
            // dropped before "4" is added, giving "1234".
            if (_currentCode.Length == _lock.Password.Length)
            {
                _currentCode = _currentCode.Remove(0, 1);
            }
            
            _currentCode += digit;
            _view.SetQueue(_currentCode);
            
            D.Log("currentQueue", _currentCode);
            D.Log("currentPass", _lock.Password);

            if (!_lock.CheckPassword(_currentCode))
            {
                // Every rejected full window counts, so each digit after the window fills sends an
                // event until the code matches.
                if (_currentCode.Length == _lock.Password.Length)
                {
                    Debug.Log("passwordFalse");
                    // The logged JSON and the sent dictionaries carry the same path: the level
                    // number, the last true action, then Input_password set to Error.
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
                }
                return;
            }
            

            // Success only changes the display; leaving the screen is left to the back button.
            _view.SetQueue("Unlocked");
        }
    }
}
