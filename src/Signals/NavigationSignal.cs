using Zenject;

namespace Obneria.Signals
{
    /// <summary>
    /// Signals that move between screens.
    /// </summary>
    public static class NavigationSignal
    {
        public class OnBack : Signal
        {
        }
    }
}
