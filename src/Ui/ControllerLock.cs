/*
 * Runs a four-dial lock. A click on a dial passes its Transform to the handler, and
 * RotateController turns that dial over a 0.1 s tween. When the tween ends, CheckMatch compares
 * all four rounded angles with the target. A match marks the lock solved and calls the match
 * callback; a miss sends an analytics error event. _ready blocks new turns until the tween
 * finishes, and _solved blocks them once the target is hit or MarkSolved(true) is called. The
 * background and the base both route to the back callback.
 */
using System;
using System.Collections.Generic;
using Acme.Utils;
using DG.Tweening;
using UnityEngine;

namespace Obneria.Ui
{
    public class ControllerLock : Acme.Gui.Prefab
    {
        [SerializeField] 
        private GameObject _firstController;

        [SerializeField] 
        private GameObject _secondController;

        [SerializeField] 
        private GameObject _threeController;

        [SerializeField] 
        private GameObject _fourController;

        [SerializeField] 
        private GameObject _background;

        [SerializeField] 
        private GameObject _base;

        /// <summary>
        /// Set by Listen and invoked from CheckMatch, so it must be set before the first matching
        /// turn.
        /// </summary>
        private Action _onMatch;

        private bool _solved;
        private bool _ready = true;

        /// <summary>
        /// Turns the tapped controller by -45 degrees over 0.1 s. Taps are dropped until the turn
        /// ends.
        /// </summary>
        public void RotateController(Transform controller)
        {
            if (_solved) return;
            if(!_ready) return;
            _ready = false;
            // The target is built from the current reading, so eight turns bring a dial all the
            // way round. For example, z 0 ends at 315 and z 90 ends at 45.
            controller
                .DORotate(new Vector3(0, 0, controller.eulerAngles.z - 45), 0.1f)
                .OnComplete(() =>
                {
                    // CheckMatch runs before SetReady, so a matching turn sets _solved before
                    // input reopens, and later taps are refused.
                    CheckMatch();
                    SetReady();
                });
            // These run right after the tween is created, so they log the angles from before this
            // turn.
            Debug.Log(_firstController.transform.eulerAngles.z);
            Debug.Log(_secondController.transform.eulerAngles.z);
            Debug.Log(_threeController.transform.eulerAngles.z);
            Debug.Log(_fourController.transform.eulerAngles.z);
        }
        
        public void SetReady()
        {
            _ready = true;
        }

        public override void Unlisten()
        {
            _firstController.UnlistenClick();
            _secondController.UnlistenClick();
            _threeController.UnlistenClick();
            _fourController.UnlistenClick();
            _background.UnlistenClick();
            _base.UnlistenClick();
        }

        public void MarkSolved(bool state)
        {
            _solved = state;
        }

        /// <summary>
        /// Each dial's click hands its own Transform to onController, which is the type
        /// RotateController takes.
        /// </summary>
        public void Listen(Action<Transform> onController, Action onMatch, Action onBack)
        {
            _firstController.ListenClick(onController, _firstController.transform);
            _secondController.ListenClick(onController, _secondController.transform);
            _threeController.ListenClick(onController, _threeController.transform);
            _fourController.ListenClick(onController, _fourController.transform);
            _background.ListenClick(onBack);
            _base.ListenClick(onBack);

            _onMatch = onMatch;
        }
        #region Private

        /// <summary>
        /// Solved only when the rounded angles are 90, 0, 135 and 45 in that controller order.
        /// Unity reports eulerAngles.z in 0..360, and a reading just under 360 counts as 0.
        /// </summary>
        private void CheckMatch()
        {
            // Math.Round rounds half to even, so 89.5 reads as 90 and 134.5 reads as 134.
            if (Math.Round(_firstController.transform.eulerAngles.z) == 90)
            {
                if (Math.Round(_secondController.transform.eulerAngles.z) % 360 == 0)
                {
                    if (Math.Round(_threeController.transform.eulerAngles.z) == 135)
                    {
                        if (Math.Round(_fourController.transform.eulerAngles.z) == 45)
                        {
                            _solved = true;
                            D.Log("Solved!");
                            _onMatch();
                            return;
                        }
                    }
                }
            }

            Debug.Log("passwordFalse");
            // The log string and the dictionaries built below share one nesting: Level_number,
            // then the level number, then the last entry of _listTrueAction, then the error field.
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

            // Sent on every completed turn that misses the target.
            AnalyticsSingle.Controller.SendEvent("GAME.level.error.action", parameters);
        }

        #endregion
    }
}
