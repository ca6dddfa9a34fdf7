/*
 * Drives the main play screen. On Listen it shows a bottom banner ad, binds the inventory
 * container to the view, and wires pause, tips, cell taps and the tick. Cell taps either feed item
 * assembly through BuildItems or simply move the selection. Tick advances input before the room
 * while the level is not complete. A level is loaded only when the room controller has no current
 * room.
 */
using Acme.Gui;
using Advertising;
using Advertising.Enums;
using Backpack;
using Obneria.Components;
using Obneria.Gameplay;
using Obneria.Helpers;
using Obneria.Signals;
using UnityEngine;
using Zenject;

namespace Obneria.Ux
{
    public class Game : UxManager
    {
        private readonly Ui.Game _view;

        private readonly GameRoom _game;
        private readonly Transitions _transitions;
        private readonly CellContainer _container;
        private readonly InputController _input;
        private readonly QuestSignal.LevelStart _levelStart;
        private readonly BuildItems _buildItems;

        private readonly RoomController _roomController;
        private readonly AdvertiseManager _advertiseManager;

        private bool _isComplete;
        private int _previous = -1;

        [Inject]
        public Game(Ui.Game view,GameRoom gameRoom, Transitions transitions, CellContainer container, InputController input, QuestSignal.LevelStart levelStart, RoomController roomController, AdvertiseManager advertiseManager)
            : base(view)
        {
            _view = view;
            
            _game = gameRoom;
            _transitions = transitions;
            _container = container;
            _input = input;
            _levelStart = levelStart;
            _roomController = roomController;
            _advertiseManager = advertiseManager;

            // Shares the container with the view and OnCell, so assembly works on the same cells.
            _buildItems = new BuildItems(_container);
        }

        public override void Listen()
        {
            // The banner is hidden again by Menu.Listen.
            _advertiseManager.Controller.Banner().Show(BannerPosition.HorizontalBottomCenter, 0);
            _view.Set(_container.Container);
            _view.Listen(_transitions.Pause.Fire, OnTips, OnCell, Tick);
            // Reopening the screen keeps an already loaded room instead of reloading it.
            if (_roomController.CurrentRoom == null)
            {
                _roomController.LoadCurrentLevel();
            }
        }

        private void OnTips()
        {
            _transitions.Tips.Fire();
        }

        private void OnCell(int cell)
        {
            if (_buildItems.IsBuildItem()) //если выбрана одна из сборочных деталей
            {
                // Select is called here without Deselect first, unlike in the plain branch.
                _container.Select(cell);
                //Запись в него выбранной ячейки из инвентаря
                if (_buildItems.IsComponentsSelected()) //Если для сборки есть все детали в левом углу выбранной ячейки
                {
                    var name = _buildItems.GetNameForBuild(); //Получение имени собранной Items
                    _buildItems.RemoveBuildItems(); //Удалить сборочную деталь
                    D.Log("name=",name);
                    _container.Put(0, new ThingType(name), 1);//Положить в 0 ячейку, собранный Items
                }
            }
            else //если нет, то
            {
                // A plain tap clears the previous selection before selecting the tapped cell.
                _container.Deselect();
                _container.Select(cell);
            }
        }

        private void Tick()
        {
            if (!_isComplete)
            {
                // Within each tick, input is processed before the room updates.
                _input.Tick();
                _game.Tick();
            }
        }

        /// <summary>
        /// Resolves the pause window and the tips pop-up once from WindowManager; Listen and OnTips
        /// only fire them.
        /// </summary>
        public class Transitions
        {
            public readonly OpenSignal<Pause> Pause;
            public readonly OpenSignal<Tips> Tips;
            
            [Inject]
            public Transitions(WindowManager window)
            {
                Pause = window.Window<Pause>();
                Tips = window.PopUp<Tips>();
            }
        }
    }
}
