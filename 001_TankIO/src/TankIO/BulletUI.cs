/*
 * Mirrors the bullet count on screen with one Image per bullet slot, plus a reload clock whose
 * parent object is shown after a shot and hidden when slot 8 is refilled.
 */
namespace TankIO
{
    using UnityEngine;
    using UnityEngine.UI;

    public class BulletUI : MonoBehaviour
    {
        public Image[] bullet;
        public Image Clock;
        // Use this for initialization
        void Start()
        {
        }

        public void RepawnBullet(int count)
        {
            // Only turns slots on; slots from count upward keep whatever state they already had.
            for (int i = 0; i < count; i++)
            {
                bullet[i].gameObject.SetActive(true);
            }
        }

        public void EnableBulletPos(int index)
        {
            // Slot indices are 1-based, so index 1 maps to bullet[0].
            bullet[index - 1].gameObject.SetActive(true);
            if (index == 8)
            {
                DisableClock();
            }
        }

        public void Shoot(int index)
        {
            bullet[index - 1].gameObject.SetActive(false);
            if (!Clock.transform.parent.gameObject.activeSelf)
            {
                EnAbleClock();
            }
        }

        public void DisableClock()
        {
            Clock.transform.parent.gameObject.SetActive(false);
        }
        public void EnAbleClock()
        {
            Clock.transform.parent.gameObject.SetActive(true);
        }

        public void SetClockValue(float progress)
        {
            // The fill counts down: progress 0.25 leaves the clock 0.75 full.
            // GetComponentInChildren returns the first Image on Clock's own object or below it.
            Clock.GetComponentInChildren<Image>().fillAmount = 1 - progress;
        }
    }
}
