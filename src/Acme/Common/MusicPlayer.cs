using UnityEngine;

namespace Common
{
    /// <summary>
    /// Background music, on or off as kept in PlayerPrefs. The music source follows the setting.
    /// </summary>
    public class MusicPlayer
    {
        private const string Key = "music";

        private readonly AudioSource _source;

        public MusicPlayer(AudioSource source)
        {
            _source = source;
        }

        public float Volume => PlayerPrefs.GetInt(Key, 1);

        public void Play()
        {
            _source.volume = Volume;
            _source.Play();
        }

        public bool Toggle()
        {
            PlayerPrefs.SetInt(Key, Volume > 0 ? 0 : 1);
            Play();
            return Volume > 0;
        }
    }
}
