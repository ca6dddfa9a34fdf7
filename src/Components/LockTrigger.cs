using UnityEngine;

namespace Obneria.Components
{
    /// <summary>
    /// A lock in a room. Tapping it opens the puzzle screen named by its controller's class, and the
    /// right password unlocks it.
    /// </summary>
    public class LockTrigger : MonoBehaviour
    {
        [SerializeField]
        private string _uid;

        [SerializeField]
        private string _password;

        [SerializeField]
        private string _puzzle;

        public string Uid => _uid;

        public string Password => _password;

        public string Puzzle => _puzzle;

        public bool Solved { get; private set; }

        public bool CheckPassword(string code)
        {
            if (code != _password)
            {
                return false;
            }
            Unlock();
            return true;
        }

        public void Unlock()
        {
            Solved = true;
            ActionList.Instance._listTrueAction.Add(_uid);
        }

        public void Reset()
        {
            Solved = false;
        }
    }
}
