using Obneria.Components;
using Obneria.Items;
using UnityEngine;

namespace Obneria.Gameplay
{
    /// <summary>
    /// A level's room: the locks and things in it, and its hint.
    /// </summary>
    public class Room : MonoBehaviour
    {
        [SerializeField]
        private string _hint;

        public string Hint => _hint;

        public LockTrigger[] Triggers => gameObject.GetComponentsInChildren<LockTrigger>(true);

        public Item[] Items => gameObject.GetComponentsInChildren<Item>(true);
    }
}
