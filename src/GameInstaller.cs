/*
 * Creates the scene's shared pieces once and joins them. It builds the signals, services, backpack
 * and room controller, wraps each view field in its controller, and registers every controller
 * with one WindowManager, which hides each view as it is added. Lock controllers share the same
 * signal objects as RoomController, so a signal one fires reaches the listeners the other set.
 * After every screen is registered, the back signal is bound to the game screen and the menu opens
 * as the only shown window.
 */
using Acme.Gui;
using Advertising;
using Backpack;
using Common;
using Obneria.Gameplay;
using Obneria.Helpers;
using Obneria.Signals;
using Obneria.Ui;
using Obneria.Ui.Codelock;
using Obneria.Ux;
using UnityEngine;

namespace Obneria
{
    /// <summary>
    /// The scene's entry point. It creates the signals, services and every screen's controller,
    /// joins them, and opens the menu.
    /// </summary>
    public class GameInstaller : MonoBehaviour
    {
        /// <summary>
        /// Slot count of the CellContainer that the game screen and rooms share.
        /// </summary>
        private const int BackpackSize = 6;

        /// <summary>
        /// View objects bound in the scene; each is handed to its controller in Start.
        /// </summary>
        [Header("Screens")]
        [SerializeField]
        private Ui.Menu _menu;

        [SerializeField]
        private Ui.Options _options;

        [SerializeField]
        private Ui.Levels _levels;

        [SerializeField]
        private Ui.Game _game;

        [SerializeField]
        private Ui.Pause _pause;

        [SerializeField]
        private Ui.Tips _tips;

        [SerializeField]
        private Ui.LevelEnd _levelEnd;

        /// <summary>
        /// _codeLock, _codeLockOther and _curbstoneLock share the CodelockBase view type but get
        /// different controllers.
        /// </summary>
        [Header("Locks")]
        [SerializeField]
        private CodelockBase _codeLock;

        [SerializeField]
        private CodelockBase _codeLockOther;

        [SerializeField]
        private CodelockBase _curbstoneLock;

        [SerializeField]
        private CompassLock _compassLock;

        [SerializeField]
        private DoorLock _doorLock;

        [SerializeField]
        private ControllerLock _controllerLock;

        [SerializeField]
        private RingLock _ringLock;

        [SerializeField]
        private WiresLock _wiresLock;

        [SerializeField]
        private BarleyBreakLock _barleyBreakLock;

        /// <summary>
        /// Rooms in level order; RoomController picks a room by level index.
        /// </summary>
        [Header("Scene")]
        [SerializeField]
        private Room[] _rooms;

        [SerializeField]
        private AudioSource _music;

        private void Start()
        {
            // A single manager holds every screen, so opening any window closes the previous
            // window and any pop-up.
            var window = new WindowManager();
            var onBack = new NavigationSignal.OnBack();
            var levelStart = new QuestSignal.LevelStart();
            var getLock = new QuestSignal.GetLock();
            var openLock = new QuestSignal.OpenLock();
            var setPassword = new QuestSignal.SetPassword();
            var lockInitialization = new QuestSignal.LockInitialization();

            var advertiseManager = new AdvertiseManager();
            var music = new MusicPlayer(_music);
            var audio = new AudioPlayer();
            var container = new CellContainer(BackpackSize);
            // Created before the screens that take it; its constructor binds the lock signals to
            // the current room.
            var rooms = new RoomController(_rooms, container, window, levelStart, getLock, lockInitialization, setPassword, openLock);

            window.Add(new Ux.Menu(new Ux.Menu.Transitions(window), _menu, advertiseManager, music));
            window.Add(new Ux.Options(_options, new Ux.Options.Transitions(window), audio, music));
            window.Add(new Ux.Levels(_levels, new Ux.Levels.Transitions(window), rooms));
            window.Add(new Ux.Game(_game, new GameRoom(rooms, window), new Ux.Game.Transitions(window), container,
                new InputController(window), levelStart, rooms, advertiseManager));
            window.Add(new Ux.Pause(_pause, new Ux.Pause.Transitions(window), audio, music));
            window.Add(new Ux.Tips(_tips, new Ux.Tips.Transitions(window), rooms));
            window.Add(new Ux.LevelEnd(_levelEnd, new Ux.LevelEnd.Transitions(window)));

            // Each lock controller is registered under its class name, which must match the puzzle
            // string of the room triggers that open it.
            window.Add(new CodeLockController(_codeLock, onBack, getLock, levelStart));
            window.Add(new CodeLockControllerOther(_codeLockOther, onBack, openLock, setPassword, lockInitialization, levelStart));
            window.Add(new CurbstoneLockController(_curbstoneLock, onBack, levelStart, getLock));
            window.Add(new CompassLockController(_compassLock, onBack, levelStart, getLock));
            window.Add(new DoorLockController(_doorLock, levelStart, getLock, onBack));
            window.Add(new ControllerLockController(_controllerLock, onBack, levelStart, getLock));
            window.Add(new RingLockController(_ringLock, onBack, levelStart, getLock));
            window.Add(new WiresLockController(_wiresLock, onBack, levelStart, getLock));
            window.Add(new BarleyBreakLockController(_barleyBreakLock, onBack, openLock, getLock, levelStart));

            // Back from any lock screen reopens the game window.
            onBack.Listen(window.Window<Ux.Game>().Fire);
            // Runs last, after every screen is registered and hidden, so the menu is the only
            // screen shown.
            window.Window<Ux.Menu>().Fire();
        }
    }
}
