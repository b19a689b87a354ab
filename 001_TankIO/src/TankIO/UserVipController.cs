/*
 * Fills the VIP benefit popup for a 1-based VIP level and routes the buy button by the active
 * scene. In MainMenu the button opens the confirm popup. In any other scene it buys directly
 * through the gameplay purchase controller.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace TankIO
{
    public class UserVipController : MonoBehaviour
    {
		public Text boxName_txt;
		public Text boxBonus_txt;
		public Text ExpBonus_txt;
		public Text coinBonus_txt;
		public Text prize_txt;
		public Button buyBtn;

		public void SetUserVipID(int vipID){
			gameObject.SetActive(true);
			boxName_txt.text = "VIP "+vipID+" BENEFITS";
			// vipID is 1-based, so VIP 1 reads element 0 of each bonus array.
			boxBonus_txt.text = MainMenu.instand.vipManager.boxBonusArr[vipID-1]+"%";
			ExpBonus_txt.text = MainMenu.instand.vipManager.EXPBonusArr[vipID-1]+"%";
			coinBonus_txt.text = MainMenu.instand.vipManager.coinBonusArr[vipID-1]+"%";
			prize_txt.text = ShopInit.instance.GetProductPrice(GetVipStoreProductId(vipID));

			buyBtn.onClick.RemoveAllListeners ();

			if (SceneManager.GetActiveScene ().name == "MainMenu")
			{
				Debug.Log(SceneManager.GetActiveScene().name);
				buyBtn.onClick.AddListener (delegate {
					PopupController.instance.ShowConfirmBuyVipPopup (vipID);
					gameObject.SetActive (false);
				});
			}
			else
			{
				Debug.Log(SceneManager.GetActiveScene().name);
				buyBtn.onClick.AddListener (delegate {
					VIPPurchaseInGameplayController.instance.BuyVip (vipID);
					gameObject.SetActive (false);
				});
			}
		}

		/// <summary>
		/// Looks up the store ID under the key "Vip" plus the level, for example "Vip2". If the
		/// lookup is empty, the result is "$" plus the prizeArr entry, for example "$5" when
		/// prizeArr[1] is 5.
		/// </summary>
		private string GetVipStoreProductId(int vipId)
		{
			string id = string.Empty;
			if (SceneManager.GetActiveScene ().name == "MainMenu")
			{
				id = VIPPurchaseController.instance.GetVipStoreIdFromVipId ("Vip" + vipId);
			}
			else
			{
				id = VIPPurchaseInGameplayController.instance.GetVipStoreIdFromVipId ("Vip" + vipId);
			}

			if (string.IsNullOrEmpty (id))
			{
				id = "$" + MainMenu.instand.vipManager.prizeArr [vipId - 1];
			}

			return id;
		}
	}
}
