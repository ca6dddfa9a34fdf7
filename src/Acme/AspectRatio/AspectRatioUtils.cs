using System;
using UnityEngine;

namespace Utils
{
    /// <summary>
    /// Tells the screen's aspect ratio, whichever way the screen is turned.
    /// </summary>
    public static class AspectRatioUtils
    {
        public static Enums.AspectRatio Aspect()
        {
            var ratio = (float)Math.Max(Screen.width, Screen.height) / Math.Min(Screen.width, Screen.height);
            return Math.Abs(ratio - 4f / 3) < 0.05f ? Enums.AspectRatio.Ratio4x3 : Enums.AspectRatio.Other;
        }
    }
}
