using UnityEngine;

namespace Common
{
    /// <summary>
    /// Sound effects, on or off as kept in PlayerPrefs.
    /// </summary>
    public class AudioPlayer
    {
        public const string Key = "sound";

        public float Volume => PlayerPrefs.GetInt(Key, 1);

        public bool Toggle()
        {
            PlayerPrefs.SetInt(Key, Volume > 0 ? 0 : 1);
            return Volume > 0;
        }
    }
}
