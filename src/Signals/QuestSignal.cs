/*
 * Declares the quest signals: one with no payload that starts a level, one that passes a lock
 * controller as an IPuzzle, and three that carry a string.
 */
using Obneria.Components.Interfaces;
using Zenject;

namespace Obneria.Signals
{
    /// <summary>
    /// Signals between the rooms and the lock screens.
    /// </summary>
    public static class QuestSignal
    {
        public class LevelStart : Signal
        {
        }

        public class GetLock : Signal<IPuzzle>
        {
        }

        public class OpenLock : Signal<string>
        {
        }

        public class SetPassword : Signal<string>
        {
        }

        public class LockInitialization : Signal<string>
        {
        }
    }
}
