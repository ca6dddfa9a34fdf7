/*
 * A view for the compass lock. Taps on each point go to onPoint with that point, and taps on the
 * background go to onBack. MoveBall tweens the ball to a position chosen by the caller, and when
 * the move completes it calls the ready callback that Listen stored. Listen must therefore run
 * before MoveBall.
 */
using System;
using Acme.Utils;
using DG.Tweening;
using UnityEngine;

namespace Obneria.Ui
{
    /// <summary>
    /// Compass lock: a ball that moves between the tapped points, starting from the first point.
    /// </summary>
    public class CompassLock : Acme.Gui.Prefab
    {
        [SerializeField]
        private CompassPoint[] _points;

        [SerializeField]
        private GameObject _ball;

        [SerializeField]
        private GameObject _background;

        [SerializeField]
        private QuestSound _win;

        private Action _onReady;

        #region Public

        public CompassPoint StartPoint => _points[0];

        public void Listen(Action<CompassPoint> onPoint, Action onBack, Action onReady)
        {
            foreach (var point in _points)
            {
                point.gameObject.ListenClick(onPoint, point);
            }
            _background.ListenClick(onBack);
            _onReady = onReady;
        }

        public override void Unlisten()
        {
            foreach (var point in _points)
            {
                point.gameObject.UnlistenClick();
            }
            _background.UnlistenClick();
        }

        /// <summary>
        /// Calls the ready callback once the ball has arrived.
        /// </summary>
        public void MoveBall(Vector3 position, float time)
        {
            // The lambda reads _onReady only when the move completes, so if Listen runs during a
            // move, the newer callback is the one that fires.
            _ball.transform.DOLocalMove(position, time).OnComplete(() => _onReady());
        }

        public void ResetBall()
        {
            // This jumps straight to the first point, with no tween and no ready callback.
            _ball.transform.localPosition = StartPoint.transform.localPosition;
        }

        public void PlayWinSound()
        {
            _win.PlaySound();
        }

        #endregion
    }
}
