using System;

namespace Backpack
{
    /// <summary>
    /// One place in the backpack: a thing, how many of it, and whether the player selected it.
    /// </summary>
    public class Slot
    {
        public ThingType Thing { get; private set; }

        public int Count { get; private set; }

        public bool Selected { get; private set; }

        public event Action Changed;

        public void Set(ThingType thing, int count)
        {
            Thing = thing;
            Count = count;
            Changed?.Invoke();
        }

        public void Select(bool selected)
        {
            Selected = selected;
            Changed?.Invoke();
        }
    }
}
