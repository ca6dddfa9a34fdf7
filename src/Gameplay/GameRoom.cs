using System.Linq;
using Acme.Gui;
using Obneria.Helpers;
using Obneria.Ux;

namespace Obneria.Gameplay
{
    /// <summary>
    /// Completes the level once every lock of the current room is solved, and opens the level end.
    /// </summary>
    public class GameRoom
    {
        private readonly RoomController _roomController;
        private readonly OpenSignal<LevelEnd> _levelEnd;

        public GameRoom(RoomController roomController, WindowManager window)
        {
            _roomController = roomController;
            _levelEnd = window.Window<LevelEnd>();
        }

        public void Tick()
        {
            var room = _roomController.CurrentRoom;
            if (room == null || !room.Triggers.All(t => t.Solved))
            {
                return;
            }
            _roomController.CompleteLevel();
            _levelEnd.Fire();
        }
    }
}
