using UnityEngine;

namespace TankIO
{
    /// <summary>
    /// The battle scene's sound: the music (PlayMusic picks a track of musicClips) and one-shot
    /// effects played at a place in the world (Play3D).
    /// </summary>
    public class AudioManager : MonoBehaviour
    {
        public AudioSource musicSource;
        // 0: the battle, 1: the last part of the round.
        public AudioClip[] musicClips = new AudioClip[2];

        private static AudioManager instance;
        // A one-shot effect's source is removed after this many seconds, longer than any effect clip.
        private const float OneShotLifetime = 3f;

        void Awake()
        {
            instance = this;
        }

        public static AudioManager GetInstance()
        {
            return instance;
        }

        public static void PlayMusic(int index)
        {
            instance.musicSource.clip = instance.musicClips[index];
            instance.musicSource.Play();
        }

        // Plays the clip once from a source of its own at position.
        public static void Play3D(AudioClip clip, Vector3 position, float volume = 1)
        {
            GameObject go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            Destroy(go, OneShotLifetime);
        }
    }
}
