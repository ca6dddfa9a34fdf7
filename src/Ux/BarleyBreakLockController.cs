/*
 * Runs a fifteen-tile sliding puzzle on a 4x4 board held in _locations. Each index is a board
 * position and each value is a tile, with 15 marking the empty space. The view reports the tapped
 * tile, and OnCells finds its empty neighbour, swaps the two entries and redraws. The board is
 * solved when every position holds its own index, which unlocks the trigger and navigates back.
 * Listen requests a trigger only while none is held, and it resets the board each time.
 */
using Acme.Gui;
using Obneria.Components;
using Obneria.Components.Interfaces;
using Obneria.Signals;
using Obneria.Ui;
using UnityEngine;

namespace Obneria.Ux
{
    public class BarleyBreakLockController : UxManager, IPuzzle
    {
        private BarleyBreakLock _view;
        private NavigationSignal.OnBack _onBack;
        private QuestSignal.OpenLock _onOpen;
        private QuestSignal.GetLock _getLock;
        private QuestSignal.LevelStart _levelStart;
        
        private LockTrigger _lock;
        
        private int[] _locations;

        /// <summary>
        /// The empty space sits top-left, and tiles 0-2, 3, 7 and 11 are each shifted by one.
        /// Moving 0, 1 and 2 left, then 3, 7 and 11 up, reaches the solved layout in six moves.
        /// </summary>
        private readonly int[] START_LOCATIONS = 
        {
            15,0,1,2,
            4,5,6,3, 
            8,9,10,7,
            12,13,14,11
        };
    
        public BarleyBreakLockController(BarleyBreakLock view, NavigationSignal.OnBack onBack, QuestSignal.OpenLock onOpen, QuestSignal.GetLock getLock, QuestSignal.LevelStart levelStart) : base(view)
        {
            _view = view;
            _onBack = onBack;
            _onOpen = onOpen;
            _getLock = getLock;
            _levelStart = levelStart;
        }

        public void SwapCells(int from, int to)
        {
            // findEmptyCell returns -1 when the tapped tile has no empty neighbour, so such taps
            // leave the board unchanged.
            if (from < 0 || to < 0)
            {
                return;
            }
            var temp = _locations[from];
            _locations[from] = _locations[to];
            _locations[to] = temp;
            
            _view.SetPositionCells(_locations);
        }

        public override void Listen()
        {
            if (_lock == null)
            {
                _getLock.Fire(this);
            }
            _view.Listen(OnCells, _onBack.Fire);
            // This runs on every Listen, so the board restarts from START_LOCATIONS whenever this
            // screen starts listening.
            ResetPuzzle();
        }

        public void UnListen()
        {
            _view.Unlisten();
        }

        public void OnCells(int numberCell)
        {
            D.Log("numbercell", numberCell);
            var emptyPos = findEmptyCell(numberCell);
            D.Log("empty=", emptyPos);
            SwapCells(findCellLocation(numberCell), emptyPos);
            if (IsWin())
            {
                _view.PlayWinSound();
                // On a win the order is: play the sound, unlock the trigger, then leave the
                // screen.
                _lock.Unlock();
                _onBack.Fire();
            }
            else
            {
                _view.PlayPaperSound();
            }
        }

        /// <summary>
        /// Checks left, right, up and down in that order. The column test (position % 4) stops left
        /// and right from wrapping into the neighbouring row, and the row test (position / 4) keeps
        /// up and down inside the array. Example: a tile at position 5 checks 4, 6, 1 and 9.
        /// </summary>
        private int findEmptyCell(int forNumber)
        {
            //Проверка пробела слева
            if ((findCellLocation(forNumber) % 4 != 0) && _locations[findCellLocation(forNumber) - 1] == 15)
            {
                return findCellLocation(forNumber) - 1;
            }
            
            //Проверка пробела справа
            if ((findCellLocation(forNumber)) % 4 != 3 && _locations[findCellLocation(forNumber) + 1] == 15)
            {
                return findCellLocation(forNumber) + 1;
            }
            
            //Проверка пробела сверху
            if ((findCellLocation(forNumber))/4 != 0 && _locations[findCellLocation(forNumber) - 4] == 15)
            {
                return findCellLocation(forNumber) - 4;
            }
            
            //Проверка пробела снизу
            if ((findCellLocation(forNumber))/4 != 3 && _locations[findCellLocation(forNumber) + 4] == 15)
            {
                return findCellLocation(forNumber) + 4;
            }
            
            return -1;
        }
        
        private int findCellLocation(int numberCell)
        {
            for (int i = 0; i < _locations.Length; i++)
            {
                if (_locations[i] == numberCell)
                {
                    return i;
                }
            }
            
            return -1;
        }

        public bool IsWin()
        {
            for (int i = 0; i < _locations.Length; i++)
            {
                if (_locations[i] != i)
                {
                    return false;
                }
            }
            return true;
        }

        public void ResetPuzzle()
        {
            // A fresh copy is needed because readonly only fixes the array reference, so swapping
            // inside START_LOCATIONS itself would change every later reset.
            _locations = new int[START_LOCATIONS.Length];
            for (int i = 0; i < START_LOCATIONS.Length; i++)
            {
                _locations[i] = START_LOCATIONS[i];
            }
            
            _view.SetPositionCells(_locations);
        }
        
        /// <summary>
        /// A new trigger resets the board; the same one keeps its tile layout.
        /// </summary>
        public void SetLock(LockTrigger trigger)
        {
            if (_lock == null)
            {
                _lock = trigger;
                D.Log("Reset");
                ResetPuzzle();
            }
            else if (_lock.Uid != trigger.Uid)
            {
                _lock = trigger;
                ResetPuzzle();
            }
        }

        
    }
}
