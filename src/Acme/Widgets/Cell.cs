using System;
using Acme.Utils;
using Backpack;
using UnityEngine;

namespace Widgets
{
    /// <summary>
    /// An inventory cell. It shows its slot's thing, count and selection, follows the slot's changes,
    /// and reports its index on a tap.
    /// </summary>
    public class Cell : MonoBehaviour
    {
        [SerializeField]
        private UISprite _thing;

        [SerializeField]
        private UILabel _count;

        [SerializeField]
        private GameObject _selected;

        private int _index;
        private Slot _slot;

        public void Set(int index, Slot slot)
        {
            if (_slot != null)
            {
                _slot.Changed -= Show;
            }
            _index = index;
            _slot = slot;
            _slot.Changed += Show;
            Show();
        }

        public void Listen(Action<int> onCell)
        {
            gameObject.ListenClick(() => onCell(_index));
        }

        public void Unlisten()
        {
            gameObject.UnlistenClick();
        }

        private void Show()
        {
            _thing.spriteName = _slot.Thing?.Name ?? string.Empty;
            _count.text = _slot.Count > 1 ? _slot.Count.ToString() : string.Empty;
            _selected.SetActive(_slot.Selected);
        }
    }
}
