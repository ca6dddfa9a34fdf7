/*
 * Settings screen: toggles music and sound through their players and returns to Menu.
 */
using Acme.Gui;
using Common;
using Zenject;

namespace Obneria.Ux
{
    public sealed class Options : UxManager
    {
        private readonly Ui.Options _view;
        private readonly Transitions _transitions;
        private readonly AudioPlayer _audio;
        private readonly MusicPlayer _music;

        public Options(Ui.Options view, Transitions transitions, AudioPlayer audio, MusicPlayer music) : base(view)
        {
            _view = view;
            _transitions = transitions;
            _audio = audio;
            _music = music;
        }

        public override void Listen()
        {
            _view.Listen(_music.Toggle, _audio.Toggle, _transitions.Menu.Fire);
        }

        public override void Show()
        {
            // Runs after base.Show so the toggles reflect the current volumes each time the screen
            // opens; any volume above zero shows as on.
            base.Show();
            _view.Set(_audio.Volume > 0, _music.Volume > 0);
        }

        /// <summary>
        /// Holds only the Menu window signal, resolved once from WindowManager.
        /// </summary>
        public class Transitions
        {
            public readonly OpenSignal<Menu> Menu;

            [Inject]
            public Transitions(WindowManager window)
            {
                Menu = window.Window<Menu>();
            }
        }
    }
}
