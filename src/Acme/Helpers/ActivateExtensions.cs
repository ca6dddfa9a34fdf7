using UnityEngine;

namespace Helpers
{
    /// <summary>
    /// Shows and hides an object, or the object a component sits on.
    /// </summary>
    public static class ActivateExtensions
    {
        public static void Activate(this GameObject target)
        {
            target.SetActive(true);
        }

        public static void Deactivate(this GameObject target)
        {
            target.SetActive(false);
        }

        public static void Activate(this Component target)
        {
            target.gameObject.SetActive(true);
        }

        public static void Deactivate(this Component target)
        {
            target.gameObject.SetActive(false);
        }
    }
}
