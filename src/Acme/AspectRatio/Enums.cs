namespace Utils
{
    /// <summary>
    /// The framework's enums.
    /// </summary>
    public static class Enums
    {
        public enum AspectRatio
        {
            Other,
            Ratio4x3
        }
    }
}
