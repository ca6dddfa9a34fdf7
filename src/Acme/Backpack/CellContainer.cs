/*
 * Wraps a fixed row of slots with the moves the game makes on them: filling a slot, adding one of
 * a thing to the first empty slot, emptying one or all slots, and selecting. Every change goes
 * through Slot, which raises Changed so that bound cells redraw.
 */
using System.Linq;

namespace Backpack
{
    /// <summary>
    /// Puts things into the backpack's slots, empties them, and keeps the player's selection.
    /// </summary>
    public class CellContainer
    {
        public CellContainer(int size)
        {
            Container = new Container(size);
        }

        public Container Container { get; }

        public void Put(int cell, ThingType type, int count)
        {
            Container.Cells[cell].Set(type, count);
        }

        public void PutFirstFree(ThingType type)
        {
            // When every slot holds a thing, FirstOrDefault yields null and nothing is stored.
            Container.Cells.FirstOrDefault(c => c.Thing == null)?.Set(type, 1);
        }

        public void Empty(int cell)
        {
            Put(cell, null, 0);
        }

        public void EmptyAll()
        {
            for (var i = 0; i < Container.Cells.Length; i++)
            {
                Empty(i);
            }
            // Selection is cleared as well, so a new level starts with no slot selected.
            Deselect();
        }

        public void Select(int cell)
        {
            Container.Cells[cell].Select(true);
        }

        public void Deselect()
        {
            foreach (var slot in Container.Cells)
            {
                slot.Select(false);
            }
        }
    }
}
