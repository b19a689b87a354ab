using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    /// <summary>
    /// On the animated card of a treasure item (TreasureManager). The card's animation calls
    /// EndAni when it is over: the next tap may go on, and a card the player has confirmed
    /// (isconFirm) stops its Animator so it stays where it ended. DisableImg hides the light of the
    /// card shown last when the panel closes.
    /// </summary>
    public class CheckAniTreasu : MonoBehaviour
    {
        // The card whose animation ended last.
        public static CheckAniTreasu instance;

        // Set by TreasureManager once the card is shown after the player's tap.
        public bool isconFirm;
        // The light behind the card.
        public Image img;

        private Animator anim;

        void Awake()
        {
            anim = GetComponent<Animator>();
        }

        // Animation event at the end of the card's animation.
        public void EndAni()
        {
            instance = this;
            TreasureManager.isAniRunning = false;
            // A tap during the animation sped it up.
            anim.speed = 1f;
            if (isconFirm)
            {
                anim.enabled = false;
            }
        }

        public void DisableImg()
        {
            img.enabled = false;
        }
    }
}
