using System.Collections.Generic;

namespace Acme.Gui
{
    /// <summary>
    /// Holds the screens' controllers by class name. One window is open at a time, and a pop-up may
    /// open over it until the next window opens.
    /// </summary>
    public class WindowManager
    {
        private readonly Dictionary<string, UxManager> _screens = new Dictionary<string, UxManager>();

        private UxManager _window;
        private UxManager _popUp;

        public void Add(UxManager screen)
        {
            _screens[screen.GetType().Name] = screen;
            screen.Hide();
        }

        public OpenSignal<T> Window<T>() where T : UxManager
        {
            return new OpenSignal<T>(this, false);
        }

        public OpenSignal<T> PopUp<T>() where T : UxManager
        {
            return new OpenSignal<T>(this, true);
        }

        public void Open(string name, bool popUp)
        {
            Close(ref _popUp);
            if (!popUp)
            {
                Close(ref _window);
            }

            var screen = _screens[name];
            screen.Show();
            screen.Listen();
            if (popUp)
            {
                _popUp = screen;
            }
            else
            {
                _window = screen;
            }
        }

        private static void Close(ref UxManager screen)
        {
            screen?.Unlisten();
            screen?.Hide();
            screen = null;
        }
    }
}
