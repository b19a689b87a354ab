using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    /// <summary>
    /// The floating HUD over a tank (prefab "HUD", made by Player and SmartBot under their tank
    /// model): name, health bar and number, king hat, VIP icon, and for the local tank the
    /// bullet or skill it fires, its shots left and the reload bar. The tanks write its parts.
    /// </summary>
    public class HUDController : MonoBehaviour
    {
        public Text label;
        public Slider healthSlider;
        public Text healthNum_txt;
        public Image healthBar_color;
        public Image beAttack;
        public GameObject kingHat;
        public Image vipIcon_obj;
        // What the tank fires now (its bullet, or the skill picked), and its shots left.
        public Image icon_skill_img;
        public Text skillstatus_txt;
        // Reload progress.
        public Image procress_img;

        private Sprite defaultIcon;

        void Awake()
        {
            defaultIcon = icon_skill_img.sprite;
        }

        // Back to the normal bullet after a skill.
        public void SetDefaultUI()
        {
            icon_skill_img.sprite = defaultIcon;
        }
    }
}
