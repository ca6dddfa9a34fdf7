/*
 * Lets the player pick a level. The chosen index opens the Game window and loads that level
 * through RoomController, and back returns to Menu.
 */
using Acme.Gui;
using Obneria.Helpers;
using Zenject;

namespace Obneria.Ux
{
    public sealed class Levels : UxManager
    {
        private readonly Ui.Levels _view;
        private readonly Transitions _transitions;
        private readonly RoomController _roomController;

        public Levels(Ui.Levels view, Transitions transitions, RoomController roomController) : base(view)
        {
            _view = view;
            _transitions = transitions;
            _roomController = roomController;
        }

        public override void Listen()
        {
            _view.Listen(OnSelect,_transitions.Menu.Fire);
        }

        private void OnSelect(int index)
        {
            D.Log("OnSelect",index);
            // Game is opened first, and the chosen level is loaded afterwards.
            _transitions.Game.Fire();
            _roomController.LoadLevel(index);
        }
        
        /// <summary>
        /// The window signals are resolved once at construction from WindowManager.
        /// </summary>
        public class Transitions
        {
            public readonly OpenSignal<Menu> Menu;
            public readonly OpenSignal<Game> Game;
            
            [Inject]
            public Transitions(WindowManager window)
            {
                Menu = window.Window<Menu>();
                Game = window.Window<Game>();
            }
        }
    }
}
