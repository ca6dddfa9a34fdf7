using System.Linq;

namespace Backpack
{
    /// <summary>
    /// The backpack's slots in order.
    /// </summary>
    public class Container
    {
        public Container(int size)
        {
            Cells = Enumerable.Range(0, size).Select(_ => new Slot()).ToArray();
        }

        public Slot[] Cells { get; }
    }
}
