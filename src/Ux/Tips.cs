/*
 * Controller for the hint pop-up. Listen wires the view's get action to OnGet, its second action
 * to opening the game window, and its third action to hiding the no-connection notice. Show clears
 * the view and hides the notice each time the pop-up opens.
 */
using Acme.Gui;
using Obneria.Helpers;
using UnityEngine;
using Zenject;

namespace Obneria.Ux
{
    /// <summary>
    /// Hint pop-up over the game. It gives the current room's hint, or a notice when there is no connection.
    /// </summary>
    public sealed class Tips : UxManager
    {
        private readonly Ui.Tips _view;
        private readonly Transitions _transitions;
        private readonly RoomController _roomController;

        public Tips(Ui.Tips view, Transitions transitions, RoomController roomController) : base(view)
        {
            _view = view;
            _transitions = transitions;
            _roomController = roomController;
        }

        public override void Listen()
        {
            _view.Listen(OnGet, _transitions.Game.Fire, () => _view.ShowNoInet(false));
        }

        public override void Show()
        {
            base.Show();
            _view.Reset();
            _view.ShowNoInet(false);
        }

        private void OnGet()
        {
            // With no network, only the notice is shown. Any other reachability value shows the
            // hint of the room that RoomController currently holds.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                _view.ShowNoInet(true);
                return;
            }
            _view.ShowTip(_roomController.CurrentRoom.Hint);
        }

        public class Transitions
        {
            public readonly OpenSignal<Game> Game;

            [Inject]
            public Transitions(WindowManager window)
            {
                Game = window.Window<Game>();
            }
        }
    }
}
