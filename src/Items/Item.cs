using UnityEngine;

namespace Obneria.Items
{
    /// <summary>
    /// A thing lying in a room. Tapping it puts it into the backpack.
    /// </summary>
    public class Item : MonoBehaviour
    {
        [SerializeField]
        private string _thing;

        public string Thing => _thing;
    }
}
