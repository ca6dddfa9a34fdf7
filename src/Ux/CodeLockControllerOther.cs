/*
 * Runs a digit code lock that keeps its own password and solved flag instead of using a
 * LockTrigger. The password arrives through the SetPassword signal. While the lock is unsolved,
 * Listen fires LockInitialization with "CodeOther", and a correct entry fires OpenLock with the
 * same key.
 */
using Acme.Gui;
using Obneria.Components;
using Obneria.Components.Interfaces;
using Obneria.Signals;
using Obneria.Ui.Codelock;
using UnityEngine;
using Zenject;

namespace Obneria.Ux
{
    public class CodeLockControllerOther : UxManager, IPuzzle
    {
        private readonly CodelockBase _view;
        
        private string _currentCode = string.Empty;
        private string _code;
        private bool _solved;
        
        private readonly NavigationSignal.OnBack _onBack;
        private readonly QuestSignal.OpenLock _openLock;
        private readonly QuestSignal.SetPassword _setPass;
        private readonly QuestSignal.LockInitialization _codelockInitialization;
        private readonly QuestSignal.LevelStart _levelStart;

        [Inject]
        public CodeLockControllerOther(CodelockBase view, NavigationSignal.OnBack onBack, QuestSignal.OpenLock openLock, QuestSignal.SetPassword setPass, QuestSignal.LockInitialization codelockInitialization, QuestSignal.LevelStart levelStart)
            : base(view)
        {
            _onBack = onBack;
            _openLock = openLock;
            _setPass = setPass;
            _codelockInitialization = codelockInitialization;
            _levelStart = levelStart;
            
            _view = view;
        }

        public override void Listen()
        {
            // Subscribing only when the signal has no listeners keeps repeated Listen calls from
            // adding duplicate handlers; any other listener also blocks this one.
            if (_setPass.NumListeners == 0)
            {
                _setPass.Listen(SetPassword);
            }

            if (_levelStart.NumListeners == 0)
            {
                _levelStart.Listen(ResetPuzzle);
            }

            if (!_solved)
            {
                _codelockInitialization.Fire("CodeOther");
            }
            
            _view.Listen(AddDigit,ResetCode,_onBack.Fire);
        }

        /// <summary>
        /// Any new password reopens the lock and clears the entry.
        /// </summary>
        public void SetPassword(string password)
        {
            _solved = false;
            _currentCode = string.Empty;
            _view.Reset();
            _code = password;
        }
        
        public void ResetCode()
        {
            if (_solved)
            {
                return;
            }
            _currentCode = string.Empty;
            _view.Reset();
        }

        public void ResetPuzzle()
        {
            _solved = false;
            _currentCode = string.Empty;
            _view.Reset();
            // Unsubscribes itself, so each subscription resets the puzzle at most once; a later
            // Listen can subscribe again once the count is back to zero.
            _levelStart.Unlisten(ResetPuzzle);
        }

        /// <summary>
        /// Left empty because this lock gets its password from SetPassword rather than from a
        /// trigger.
        /// </summary>
        public void SetLock(LockTrigger trigger)
        {
        }

        public void AddDigit(string digit)
        {
            if (_solved)
            {
                return;
            }
            
            _currentCode += digit;
            // Needs _code from SetPassword. With code "42", typing "45" shows Error and clears the
            // entry; the following comparison of the empty entry with "42" then returns early.
            if (_currentCode.Length == _code.Length && _currentCode != _code)
            {
                _view.SetQueue("Error");
                _currentCode = string.Empty;
            }
            else
            {
                _view.SetQueue(_currentCode);
            }
            
            if (_currentCode != _code)
            {
                return;
            }
            
            _currentCode = string.Empty;
            _solved = true;
            _openLock.Fire("CodeOther");
            _view.SetQueue("Unlocked");

            // Dropping the SetPassword handler after success keeps a later password from reopening
            // the solved lock.
            if (_setPass.NumListeners != 0)
            {
                _setPass.Unlisten(SetPassword);
            }
        }
    }
}
