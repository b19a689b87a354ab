using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    /// <summary>
    /// The chat bubble over a tank: shows one quick-chat phrase, then destroys itself.
    /// </summary>
    public class DestroyMe : MonoBehaviour
    {
        public Text iconText;
        // Seconds the bubble stays up.
        public float lifeTime = 2.5f;

        void Start()
        {
            Destroy(gameObject, lifeTime);
        }

        public void SetIcon(string icon)
        {
            iconText.text = icon;
        }
    }
}
