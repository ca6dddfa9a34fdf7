/*
 * Controller for the pause screen. Listen binds the view's music and sound toggles to the two
 * players, and its two exits to the open signals for the game and menu windows. Show reads both
 * volumes so that the toggles match the current settings each time the screen opens.
 */
using Acme.Gui;
using Common;
using Zenject;

namespace Obneria.Ux
{
    /// <summary>
    /// Pause screen: music and sound toggles, back to the game, or to the menu.
    /// </summary>
    public sealed class Pause : UxManager
    {
        private readonly Ui.Pause _view;
        private readonly Transitions _transitions;
        private readonly AudioPlayer _audio;
        private readonly MusicPlayer _music;

        public Pause(Ui.Pause view, Transitions transitions, AudioPlayer audio, MusicPlayer music) : base(view)
        {
            _view = view;
            _transitions = transitions;
            _audio = audio;
            _music = music;
        }

        public override void Listen()
        {
            _view.Listen(_music.Toggle, _audio.Toggle, _transitions.Game.Fire, _transitions.Menu.Fire);
        }

        public override void Show()
        {
            base.Show();
            // Set takes sound first and music second, which is the reverse of the order in which
            // Listen passes the toggles.
            _view.Set(_audio.Volume > 0, _music.Volume > 0);
        }

        public class Transitions
        {
            public readonly OpenSignal<Game> Game;
            public readonly OpenSignal<Menu> Menu;

            [Inject]
            public Transitions(WindowManager window)
            {
                Game = window.Window<Game>();
                Menu = window.Window<Menu>();
            }
        }
    }
}
