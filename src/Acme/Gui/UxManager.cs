namespace Acme.Gui
{
    /// <summary>
    /// A screen's controller. The window manager shows and listens it on open, and unlistens and hides
    /// it on close.
    /// </summary>
    public abstract class UxManager
    {
        private readonly Prefab _view;

        protected UxManager(Prefab view)
        {
            _view = view;
        }

        public abstract void Listen();

        public virtual void Unlisten()
        {
            _view.Unlisten();
        }

        public virtual void Show()
        {
            _view.gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            _view.gameObject.SetActive(false);
        }
    }
}
