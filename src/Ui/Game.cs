/*
 * Main game screen. It wires the pause button, the tips button and every cell to their callbacks,
 * and fills the cells from a container. While listening, it forwards Unity's per-frame Update to
 * the tick callback. Unlisten clears the tick, so the per-frame calls stop at once.
 */
using System;
using Acme.Gui;
using Backpack;
using Helpers;
using UnityEngine;
using Widgets;

namespace Obneria.Ui
{
    public class Game : Prefab
    {
        [SerializeField] 
        private PushButton _pause;

        [SerializeField] 
        private PushButton _tips;
        
        [SerializeField] 
        private UISprite _fade;

        [SerializeField] 
        private Cell[] _cells;
        
        private Action _tick;
        
        #region Public
        
        public void Listen(Action onPause, Action onTips, Action<int> onCell, Action tick)
        {
            _pause.Listen(onPause);
            _tips.Listen(onTips);
            _tick = tick;
            
            foreach (var cell in _cells)
            {
                cell.Listen(onCell);
            }
        }

        public override void Unlisten()
        {
            _tick = null;
            _pause.Unlisten();
            _tips.Unlisten();
            
            foreach (var cell in _cells)
            {
                cell.Unlisten();
            }
        }

        public void Set(Container container)
        {
            // Cell i gets index i and container.Cells[i], so the container needs at least as many
            // entries as _cells.
            for (int i = 0; i < _cells.Length; i++)
            {
                _cells[i].Set(i, container.Cells[i]);
            }
        }

        public void DeactivateFade()
        {
            _fade.Deactivate();
        }
        
        #endregion

        #region Private

        private void Update()
        {
            // The null-conditional call means nothing runs before Listen or after Unlisten.
            _tick?.Invoke();
        }
        
        #endregion
    }
}
