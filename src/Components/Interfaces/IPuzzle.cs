namespace Obneria.Components.Interfaces
{
    /// <summary>
    /// A lock screen that is handed the trigger it opens.
    /// </summary>
    public interface IPuzzle
    {
        void SetLock(LockTrigger trigger);
    }
}
