/*
 * One pin of a pin lock. Its index cycles 1, 0, -1 and back to 1, and each step tweens its local y
 * to 80 times the index. Position reports the index plus one, so it is 2, 1 or 0.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace Obneria.Ui
{
    public class Pin : MonoBehaviour
    {
        public int Position => _currentPosition + 1;
        
        private int _currentPosition;

        private Action<int> _onChange;
        
        #region Public
        
        public void ChangePosition(Action setReady)
        {
            _currentPosition = _currentPosition - 1 == -2 ? 1 : _currentPosition - 1;
            
            transform.DOLocalMove(new Vector2(transform.localPosition.x,80 * _currentPosition), 0.5f).OnComplete(()=>setReady());
        }

        public void ResetPosition()
        {
            _currentPosition = 1;
            transform.localPosition = new Vector2(transform.localPosition.x, 80);
        }
        
        #endregion

        private void Start()
        {
            // Puts the pin at the top, with index 1 and local y 80.
            ResetPosition();
        }
    }
}
