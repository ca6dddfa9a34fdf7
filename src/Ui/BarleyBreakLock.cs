/*
 * A view for the fifteen puzzle. It routes taps on each tile and on the background to the caller's
 * callbacks, places tiles from a location array, and plays the win and paper sounds. Listen passes
 * each tile's index in _tiles to onTile, and Unlisten removes the handlers that Listen attached.
 */
using System;
using Acme.Utils;
using UnityEngine;

namespace Obneria.Ui
{
    /// <summary>
    /// Fifteen puzzle on 16 places, 4 to a row. Tile 15 is the gap.
    /// </summary>
    public class BarleyBreakLock : Acme.Gui.Prefab
    {
        private const float PlaceSize = 100;

        [SerializeField]
        private GameObject[] _tiles;

        [SerializeField]
        private GameObject _background;

        [SerializeField]
        private QuestSound _win;

        [SerializeField]
        private QuestSound _paper;

        #region Public

        public void Listen(Action<int> onTile, Action onBack)
        {
            for (var i = 0; i < _tiles.Length; i++)
            {
                _tiles[i].ListenClick(onTile, i);
            }
            _background.ListenClick(onBack);
        }

        public override void Unlisten()
        {
            foreach (var tile in _tiles)
            {
                tile.UnlistenClick();
            }
            _background.UnlistenClick();
        }

        /// <summary>
        /// Puts tile locations[i] at place i.
        /// </summary>
        public void SetPositionCells(int[] locations)
        {
            for (var i = 0; i < locations.Length; i++)
            {
                // Place i sits at column i % 4 and row i / 4 (integer division), and rows go
                // downward. For example, place 6 is column 2, row 1, so the tile there gets
                // localPosition (200, -100).
                _tiles[locations[i]].transform.localPosition = new Vector3(i % 4 * PlaceSize, -(i / 4) * PlaceSize);
            }
        }

        public void PlayWinSound()
        {
            _win.PlaySound();
        }

        public void PlayPaperSound()
        {
            _paper.PlaySound();
        }

        #endregion
    }
}
