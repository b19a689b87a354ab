/*
 * Fills one shared card-unlock popup for either a skill or a tank skin. It shows the cards owned
 * against the cards needed and enables unlocking only when there are enough. A successful unlock
 * calls GameSparksManager and logs an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using TankIO;

namespace TankIO
{
    public class UnlockSkinController : MonoBehaviour
    {

		public Text skinCard_txt;
		public Button unlock_btn;
		public Text skinDesc_txt;

		public void SetUnlockSkill(int idSkill , SkillInfomation skill){
			gameObject.SetActive (true);
			// Shows owned/required, for example "3/10".
			skinCard_txt.text = GameSparksManager.Instance.applicationUser.skillCard + "/" + skill.skillCardCount;
			// #COLO and #ECOLO become purple rich-text tags, and #NAME becomes the upper-cased
			// skill name.
			string description = LocalizationText.GetText ("useSkillCardsInfo").Replace("#COLO","<color=purple>").Replace("#ECOLO","</color>");
			skinDesc_txt.text = description.Replace ("#NAME",skill.skillName.ToUpper());
			// The listener is replaced only when the button becomes interactable. In the other
			// branch it is not replaced, but it cannot fire because the button is disabled.
			if (GameSparksManager.Instance.applicationUser.skillCard >= skill.skillCardCount) {
				unlock_btn.interactable = true;
				unlock_btn.onClick.RemoveAllListeners ();
				unlock_btn.onClick.AddListener (delegate{
					GameSparksManager.Instance.OpenSkill(idSkill,skill.skillCardCount,2);
					Dictionary<string,object> parameters = new Dictionary<string, object>();
					parameters["Skill Name"] = skill.skillName;
					FabricTrackEvent.SendLogEventCustom("Unlock skill" ,parameters, false);
				});
			} else {
				unlock_btn.interactable =false;
			}
		}

		public void SetUnlockSkin(MainTankType.ChildTankType.TankSkin tankSkin){
			gameObject.SetActive (true);
			skinCard_txt.text = GameSparksManager.Instance.applicationUser.skinCard + "/" + tankSkin.skinCardCount;
			string description = LocalizationText.GetText ("useTankCardsInfo").Replace("#COLO","<color=purple>").Replace("#ECOLO","</color>");
			skinDesc_txt.text = description.Replace ("#NAME",LanguagesController.GetSkinNameLocalziation(tankSkin.skinName).ToUpper());
			if (GameSparksManager.Instance.applicationUser.skinCard >= tankSkin.skinCardCount) {
				unlock_btn.interactable = true;
				unlock_btn.onClick.RemoveAllListeners ();
				unlock_btn.onClick.AddListener (delegate{
					GameSparksManager.Instance.OpenSkinByCard(tankSkin,2);
					this.gameObject.SetActive(false);
					// The first two skinID characters locate the child tank. A digit is the main
					// type index, and a letter minus 97 ('a') is the child index. For example,
					// "1b" gives main type 1, child 1. A non-digit first character makes int.Parse
					// throw.
					int mainIndex =int.Parse(tankSkin.skinID[0].ToString());
					int childIndex =(byte) (tankSkin.skinID[1]) - 97;
					MainTankType.ChildTankType childTankType = GameSparksManager.Instance.configGame.mainTankTypes[mainIndex].childTankTypes[childIndex];
					Dictionary<string,object> parameters = new Dictionary<string, object>();
					parameters["Tank Name"] = childTankType.tankName;
					parameters["Skin Name"] = tankSkin.skinName;
					FabricTrackEvent.SendLogEventCustom("Unlock Skin" ,parameters, false);
				});
			} else {
				unlock_btn.interactable =false;
			}
		}
	}
}
