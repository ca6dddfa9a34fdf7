/*
 * Runs a three-ring lock. A click on a ring passes its Transform out, and RotateRing turns that
 * ring by -90 degrees over one second while playing a sound. When the tween ends, SetReady checks
 * whether the z angle of every ring is within 0.1 of a multiple of 360. A match calls the match
 * callback; a miss sends an analytics error event. _ready admits one turn at a time, and _solved,
 * which changes only through MarkSolved, blocks turns.
 */
using System;
using System.Collections.Generic;
using Acme.Utils;
using DG.Tweening;
using UnityEngine;

namespace Obneria.Ui
{
    public class RingLock : Acme.Gui.Prefab
    {
        [SerializeField] 
        private GameObject _outerRing;

        [SerializeField] 
        private GameObject _middleRing;
        
        [SerializeField] 
        private GameObject _innerRing;

        [SerializeField] 
        private GameObject _background;

        [Header("Sounds")]
        [SerializeField]
        private QuestSound _skrip;
        [SerializeField]
        private QuestSound _win;
        
        private Action _onMatch;

        private bool _solved;

        /// <summary>
        /// These are about 90, -90 and 180 degrees about z. From a reset, the outer ring needs one
        /// -90 turn, the middle ring three and the inner ring two to reach 0.
        /// </summary>
        private Quaternion _startOuterRotation = new Quaternion(0, 0, 0.7f, 0.7f);
        private Quaternion _startMiddleRotation = new Quaternion(0, 0, -0.7f, 0.7f);
        private Quaternion _startInnerRotation = new Quaternion(0, 0, 1, 0);

        private bool _ready = true;

        #region Public

        public void Listen(Action<Transform> onRing, Action onMatch, Action onBack)
        {
            _outerRing.ListenClick(onRing, _outerRing.transform);
            _middleRing.ListenClick(onRing, _middleRing.transform);
            _innerRing.ListenClick(onRing, _innerRing.transform);
            _background.ListenClick(onBack);
            
            _onMatch = onMatch;
        }

        public void RotateRing(Transform ring)
        {
            if (_solved) return;
            if(!_ready) return;
            
            _ready = false;
            
            // The target comes from the current reading, so z 90 goes to 0, and four turns bring a
            // ring back to where it started.
            ring
                .DORotate(new Vector3(0, 0, ring.eulerAngles.z - 90), 1)
                .OnComplete(() =>
                {
                    SetReady();
                });

            _skrip.PlaySound();
        }

        public void SetReady()
        {
            // The check runs before input reopens, so the match callback can call MarkSolved(true)
            // before another turn is accepted.
            CheckMatch();
            _ready = true;
        }

        public override void Unlisten()
        {
            _outerRing.UnlistenClick();
            _middleRing.UnlistenClick();
            _innerRing.UnlistenClick();
            _background.UnlistenClick();
        }
        
        public void MarkSolved(bool state)
        {
            _solved = state;
        }

        public void ResetRings()
        {
            // Sets the rotations directly, with no tween, and leaves _ready and _solved as they
            // are.
            _outerRing.transform.rotation = _startOuterRotation;
            _middleRing.transform.rotation = _startMiddleRotation;
            _innerRing.transform.rotation = _startInnerRotation;
        }

        #endregion

        #region Private

        /// <summary>
        /// Unlike ControllerLock, a match here does not set _solved; blocking further turns is left
        /// to MarkSolved. IEEERemainder maps z into -180..180, so 359.95 gives -0.05 and passes,
        /// while 0.2 fails.
        /// </summary>
        private void CheckMatch()
        {
            // eulerAngles.z lies in 0..360, so a value landing just under 360 counts as 0 too.
            if (Math.Abs(Math.IEEERemainder(_outerRing.transform.eulerAngles.z, 360)) < 0.1f)
            {
                if (Math.Abs(Math.IEEERemainder(_middleRing.transform.eulerAngles.z, 360)) < 0.1f)
                {
                    if (Math.Abs(Math.IEEERemainder(_innerRing.transform.eulerAngles.z, 360)) < 0.1f)
                    {
                        D.Log("Solved!");
                        _onMatch();
                        return;
                    }
                }
            }

            Debug.Log("passwordFalse");
            // The log string and the dictionaries share one nesting: Level_number, then the level
            // number, then the last _listTrueAction entry, then the error field.
            string log = "{\"Level_number\":{\"" + ActionList.Instance._numberlevel + "\":{\"" + ActionList.Instance._listTrueAction[ActionList.Instance._listTrueAction.Count - 1] + "\":{\"RingLock_input_password\": \"Error\"}}}}";
            Debug.Log(log);
            Dictionary<string, object> input = new Dictionary<string, object>();
            input.Add("RingLock_input_password", "Error");
 
            var action = new Dictionary<string, object>();
            action.Add(ActionList.Instance._listTrueAction[ActionList.Instance._listTrueAction.Count - 1], input);
 
            var level = new Dictionary<string, object>();
            level.Add(ActionList.Instance._numberlevel, action);
 
            var parameters = new Dictionary<string, object>();
            parameters.Add("Level_number", level);
 
            AnalyticsSingle.Controller.SendEvent("GAME.level.error.action", parameters);
        }

        #endregion

        public void PlayWinSound()
        {
             _win.PlaySound();
        }
    }
}
