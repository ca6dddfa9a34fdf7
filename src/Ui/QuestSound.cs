using Common;
using UnityEngine;

namespace Obneria.Ui
{
    /// <summary>
    /// A sound effect of a lock. It stays silent while sound is off.
    /// </summary>
    public class QuestSound : MonoBehaviour
    {
        [SerializeField]
        private AudioSource _source;

        public void PlaySound()
        {
            if (PlayerPrefs.GetInt(AudioPlayer.Key, 1) > 0)
            {
                _source.Play();
            }
        }
    }
}
