// Stand-in for DOTween: DORotate and DOLocalMove on a Transform. A tween's end value and its
// OnComplete callback are applied on the next frame, by a hidden updater object, never inside the call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        private static readonly List<Tween> Running = new List<Tween>();
        private static GameObject _updater;

        private readonly Action _apply;
        private Action _onComplete;

        internal Tween(Action apply)
        {
            if (_updater == null || !Scene.Roots.Contains(_updater))
            {
                Running.Clear();
                _updater = new GameObject("[DOTween]");
                _updater.AddComponent<TweenUpdater>();
            }
            _apply = apply;
            Running.Add(this);
        }

        public Tween OnComplete(Action action)
        {
            _onComplete = action;
            return this;
        }

        internal static void Finish()
        {
            var finished = Running.ToArray();
            Running.Clear();
            foreach (var tween in finished)
            {
                tween._apply();
                tween._onComplete?.Invoke();
            }
        }
    }

    internal class TweenUpdater : MonoBehaviour
    {
        private void Update()
        {
            Tween.Finish();
        }
    }

    /// <summary>
    /// Duration is ignored in both methods of this stub: the end value is set in one step on the
    /// next frame. DOTween instead animates toward the end value over that many seconds.
    /// </summary>
    public static class ShortcutExtensions
    {
        public static Tween DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return new Tween(() => target.eulerAngles = endValue);
        }

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tween(() => target.localPosition = endValue);
        }
    }
}
