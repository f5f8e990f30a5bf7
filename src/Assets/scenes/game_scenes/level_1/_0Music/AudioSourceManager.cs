/*
 * Plays sounds by identifier through the AudioSource on the same object, looking up clips in the
 * AllMusic list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace Assets.scenes.game_scenes.level_1._0Music
{
    public class AudioSourceManager : MonoBehaviour
    {
        private AudioSource _audioSource;

        public List<AudioPair> AllMusic;

        private AudioSource audioSource
        {
            get
            {
                if (_audioSource == null)
                {
                    _audioSource = GetComponent<AudioSource>();
                }
                return _audioSource;
            }
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void PlayAudioSource(AudioEnum audio)
        {
            // The first pair with a matching identifier wins. A missing pair or clip only logs,
            // and current playback is left untouched.
            var audioPair = AllMusic.FirstOrDefault(x => x.AudioEnum == audio);
            if (audioPair == null)
            {
                Debug.Log($"audioPair == null : audio = {audio}");
                return;
            }

            if (audioPair.Clip == null)
            {
                Debug.Log($"Clip == null: audio = {audio}");
                return;
            }

            // One AudioSource serves all sounds, so each call replaces whatever clip was playing,
            // along with its loop setting.
            audioSource.clip = audioPair.Clip;
            audioSource.loop = audioPair.Loop;
            audioSource.Play();
        }
    }
}
