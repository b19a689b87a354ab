using UnityEngine;

namespace TankIO
{
    /// <summary>
    /// Plays the sound of a coin effect (iTweenPositionTo) when it lands, one clip per kind.
    /// </summary>
    public class CoinEffectManager : MonoBehaviour
    {
        public enum TypeOfCoin
        {
            Coin,
            Gem
        }

        public static CoinEffectManager Instance;

        public AudioSource audioSource;
        // One clip per TypeOfCoin, in its order.
        public AudioClip[] coinSounds = new AudioClip[2];

        void Awake()
        {
            Instance = this;
        }

        public void PlaySound(CoinEffectManager.TypeOfCoin type)
        {
            audioSource.clip = coinSounds[(int)type];
            audioSource.Play();
        }
    }
}
