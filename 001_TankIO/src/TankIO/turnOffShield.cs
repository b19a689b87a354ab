/*
 * A trigger zone that blocks shields while a tank is inside it. On entry it hides the tank's spawn
 * and mirror shield effects and sets lockShield. For the locally owned player it also shows the
 * shield alert and switches the shield button and one mirror skill button to their inactive
 * sprites. On exit it clears lockShield, restores the owner's button sprites whose skill is
 * available, and shows again the shield effects the tank still has running.
 */
using UnityEngine;
using UnityEngine.UI;
using TankIO;
namespace TankIO
{
    public class turnOffShield : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
        void OnTriggerEnter(Collider col)
        {
            if (col.tag == "Player")
            {
                // A collider tagged Player must carry a Player component, or the next line throws.
                Player player = col.gameObject.GetComponent<Player>();
                player.tankeff_cs.spawnEff.SetActive(false);
                player.tankeff_cs.mirrorShieldObj.SetActive(false);
                // Set on every client, not only the owner, so all clients hide this tank's
                // shields.
                player.lockShield = true;

                // Alert and button sprites change only on the client that owns this player.
                if (player.photonView.isMine)
                {
                    GameController.GetInstance().ShieldAlertMSG(true);


                    if (ShieldButton.instance != null)
                        ShieldButton.instance.GetComponent<Image>().sprite = ShieldButton.instance.unactive_Spr;

                    // Only the first non-null slot changes, because of the else-if chain; slot 0
                    // holds a Skill1Controler, slot 1 a Skill2Controler and slot 2 a
                    // Skill3Controler.
                    if (GameController.GetInstance().mirSkillbtn_obj[0] != null)
                    {
                        GameController.GetInstance().mirSkillbtn_obj[0].GetComponent<Skill1Controler>().GetComponent<Image>().sprite = GameController.GetInstance().mirSkillbtn_obj[0].GetComponent<Skill1Controler>().unactive_Spr;
                    }
                    else if (GameController.GetInstance().mirSkillbtn_obj[1] != null)
                    {
                        GameController.GetInstance().mirSkillbtn_obj[1].GetComponent<Skill2Controler>().GetComponent<Image>().sprite = GameController.GetInstance().mirSkillbtn_obj[1].GetComponent<Skill2Controler>().unactive_Spr;
                    }
                    else if (GameController.GetInstance().mirSkillbtn_obj[2] != null)
                    {
                        GameController.GetInstance().mirSkillbtn_obj[2].GetComponent<Skill3Controler>().GetComponent<Image>().sprite = GameController.GetInstance().mirSkillbtn_obj[2].GetComponent<Skill3Controler>().unactive_Spr;
                    }
                    
                    // tắt shiled nếu bị chặn và có bảo vệ...
                }
            }
            else if (col.tag == "AIPlayer")
            {
                // Bots get the same effect hiding and lock, with no UI changes.
                SmartBot bot = col.gameObject.GetComponent<SmartBot>();
                bot.tankeff_cs.spawnEff.SetActive(false);
                bot.tankeff_cs.mirrorShieldObj.SetActive(false);
                bot.lockShield = true;
            }
        }

        // Nếu mà out ko bị chặn nữa
        void OnTriggerExit(Collider col)
        {
            if (col.tag == "Player")
            {
                Player player = col.gameObject.GetComponent<Player>();


                if (player.photonView.isMine)
                {
                    GameController.GetInstance().ShieldAlertMSG(false);

                    if (ShieldButton.instance != null)
                    {
                           // The normal sprite returns only when the shield is available again;
                           // otherwise the inactive sprite stays.
                           if (ShieldButton.isAvaialbe) ShieldButton.instance.GetComponent<Image>().sprite = ShieldButton.instance.normal_Spr;
                    }

                    // The same first-non-null slot rule as on entry; each slot is restored only
                    // while its static isAvaialbe flag is true.
                    if (GameController.GetInstance().mirSkillbtn_obj[0] != null)
                    {
                        if(Skill1Controler.isAvaialbe)GameController.GetInstance().mirSkillbtn_obj[0].GetComponent<Skill1Controler>().GetComponent<Image>().sprite = GameController.GetInstance().mirSkillbtn_obj[0].GetComponent<Skill1Controler>().normal_Spr;
                    }
                    else if (GameController.GetInstance().mirSkillbtn_obj[1] != null)
                    {
                        if(Skill2Controler.isAvaialbe)GameController.GetInstance().mirSkillbtn_obj[1].GetComponent<Skill2Controler>().GetComponent<Image>().sprite = GameController.GetInstance().mirSkillbtn_obj[1].GetComponent<Skill2Controler>().normal_Spr;
                    }
                    else if (GameController.GetInstance().mirSkillbtn_obj[2] != null)
                    {
                        if(Skill3Controler.isAvaialbe)GameController.GetInstance().mirSkillbtn_obj[2].GetComponent<Skill3Controler>().GetComponent<Image>().sprite = GameController.GetInstance().mirSkillbtn_obj[2].GetComponent<Skill3Controler>().normal_Spr;
                    }
                }
                



                // Cleared before the effects are re-shown, so shields called from now on are no
                // longer blocked.
                player.lockShield = false;
                
                // Only effects the tank had called are shown again, so a tank that entered without
                // a shield stays without one.
                if(player.isCallShield) player.tankeff_cs.spawnEff.SetActive(true);
                if(player.isCallMirShield) player.tankeff_cs.mirrorShieldObj.SetActive(true);
            }
            else if (col.tag == "AIPlayer")
            {
                SmartBot bot = col.gameObject.GetComponent<SmartBot>();
                
                bot.lockShield = false;
                // The mirror shield returns while its timer is still in the future, e.g. timer
                // 12.0 and Time.time 10.5 show it; playerId must be a valid index into
                // timerMirrorShield.
                if (GameController.GetInstance().timerMirrorShield[bot.playerId] > Time.time) bot.tankeff_cs.mirrorShieldObj.SetActive(true);
                if(bot.isCallShield) bot.tankeff_cs.spawnEff.SetActive(true);
            }
        }
    }
}
