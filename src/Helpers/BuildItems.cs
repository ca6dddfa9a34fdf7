/*
 * Matches the backpack's selected things against fixed recipes. Callers can ask whether any
 * selected thing is a part, whether a whole recipe is selected, and what it builds. Removing a
 * build then empties the part slots and clears the selection. Every query recomputes from the
 * slots' current Selected flags and names.
 */
using System.Linq;
using Backpack;

namespace Obneria.Helpers
{
    /// <summary>
    /// Builds a thing from its parts when the player selects them all in the backpack.
    /// </summary>
    public class BuildItems
    {
        /// <summary>
        /// A recipe lists its part names and the name of the thing it builds.
        /// </summary>
        private static readonly (string[] Parts, string Thing)[] Recipes =
        {
            (new[] { "handle", "blade" }, "knife")
        };

        private readonly CellContainer _container;

        public BuildItems(CellContainer container)
        {
            _container = container;
        }

        public bool IsBuildItem()
        {
            // True as soon as one selected thing belongs to any recipe, even if the other parts
            // are not selected.
            return Selected().Any(name => Recipes.Any(r => r.Parts.Contains(name)));
        }

        public bool IsComponentsSelected()
        {
            // FirstOrDefault on the tuple array gives (null, null) when no recipe matches, so a
            // null Thing means no recipe.
            return SelectedRecipe().Thing != null;
        }

        public string GetNameForBuild()
        {
            return SelectedRecipe().Thing;
        }

        /// <summary>
        /// Empties the slots of the selected recipe's parts and clears the selection.
        /// </summary>
        public void RemoveBuildItems()
        {
            // Expects a complete recipe to be selected, as IsComponentsSelected reports.
            var parts = SelectedRecipe().Parts;
            var cells = _container.Container.Cells;
            for (var i = 0; i < cells.Length; i++)
            {
                // Every selected slot holding one of the parts is emptied, including a second slot
                // with the same part.
                if (cells[i].Selected && parts.Contains(cells[i].Thing?.Name))
                {
                    _container.Empty(i);
                }
            }
            _container.Deselect();
        }

        private (string[] Parts, string Thing) SelectedRecipe()
        {
            var selected = Selected();
            // The first recipe whose parts all appear among the selected names wins; extra
            // selected things do not prevent a match.
            return Recipes.FirstOrDefault(r => r.Parts.All(selected.Contains));
        }

        private string[] Selected()
        {
            return _container.Container.Cells.Where(c => c.Selected && c.Thing != null).Select(c => c.Thing.Name).ToArray();
        }
    }
}
