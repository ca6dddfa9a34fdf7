namespace Backpack
{
    /// <summary>
    /// A kind of thing the backpack holds, known by its name.
    /// </summary>
    public class ThingType
    {
        public ThingType(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
