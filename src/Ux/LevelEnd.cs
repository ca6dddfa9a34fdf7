/*
 * Maps the level-end view's two buttons to window-opening signals prepared once by the nested
 * Transitions class.
 */
using Acme.Gui;
using UnityEngine;
using Zenject;

namespace Obneria.Ux
{
    /// <summary>
    /// Level end screen. Continue opens Game on the next level; the menu button returns to Menu.
    /// </summary>
    public class LevelEnd : UxManager
    {
        private readonly Ui.LevelEnd _view;

        private readonly Transitions _transitions;

        public LevelEnd(Ui.LevelEnd view, Transitions transitions) : base(view)
        {
            _view = view;
            _transitions = transitions;
        }

        public override void Listen()
        {
            // The menu button fires the Menu signal directly, while continue goes through
            // OnContinue.
            _view.Listen(OnContinue,_transitions.Menu.Fire);
        }

        private void OnContinue()
        {
            _transitions.Game.Fire();
        }

        /// <summary>
        /// Built by injection from WindowManager; Menu and Game are both opened as full windows
        /// rather than pop-ups.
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
