namespace Acme.Gui
{
    /// <summary>
    /// Opens the screen of controller T as a window or as a pop-up.
    /// </summary>
    public class OpenSignal<T> where T : UxManager
    {
        private readonly WindowManager _manager;
        private readonly bool _popUp;

        public OpenSignal(WindowManager manager, bool popUp)
        {
            _manager = manager;
            _popUp = popUp;
        }

        public void Fire()
        {
            _manager.Open(typeof(T).Name, _popUp);
        }
    }
}
