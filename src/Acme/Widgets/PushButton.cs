namespace Widgets
{
    /// <summary>
    /// A button of the game screen and the hint pop-up.
    /// </summary>
    public class PushButton : Button
    {
    }
}
