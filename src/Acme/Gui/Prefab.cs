using UnityEngine;

namespace Acme.Gui
{
    /// <summary>
    /// A screen's view in the scene. Its controller binds it and calls Unlisten when the screen closes.
    /// </summary>
    public abstract class Prefab : MonoBehaviour
    {
        public abstract void Unlisten();
    }
}
