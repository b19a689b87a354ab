/*
 * Shows one player in the Photon room roster. Setting PhotonPlayer, or enabling the object, runs
 * OnChangePhotonPlayer. That method does nothing outside a room, hides the row for null, and
 * otherwise sets the name, role colour, host-only kick button and role labels. It then parses the
 * player's "allUserProperties" custom property into avatar, level, trophies and skill icons.
 * avatarSpr passes the avatar between steps: this method or GameSparksManager.GetAvatar sets it,
 * and Update copies it into avatarImg every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;

namespace TankIO{
    public class PlayerItem : MonoBehaviour
    {
        #region varribles
        public Image avatarImg;
        public Text nameTxt;
        public Text levelTxt;
        public Text trophiesTxt;
        public Image[] skillImgArr;

        private PhotonPlayer photonPlayer;

        public PhotonPlayer PhotonPlayer
        {
            set
            {
                photonPlayer = value;
                OnChangePhotonPlayer();
            }
            get
            {
                return photonPlayer;
            }
        }
        
        public Sprite avatarSpr;

        public Image mainImage;
        public Button kickBtn;
        public Button pressBtn;
        public Text textIsMaster;
        public Text textIsMember;
        #endregion
        /// <summary>
        /// Labels are found by the child names "master_txt" and "member". The row is then rebound,
        /// because room state may have changed while it was disabled.
        /// </summary>
        void OnEnable(){
            this.kickBtn.transform.GetChild(0).GetComponent<Text>().text = LocalizationText.GetText("kick");
            transform.FindChild("master_txt").GetComponent<Text>().text = LocalizationText.GetText("host");
            transform.FindChild("member").GetComponent<Text>().text = LocalizationText.GetText("guest");
            OnChangePhotonPlayer();
        }
        #region methods
        private void OnChangePhotonPlayer()
        {
            // Outside a room the row keeps its previous content, even when the player is null.
            if (!PhotonNetwork.inRoom) return;
            if (photonPlayer == null)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);

                // Resetting to the default icon first keeps a reused row from showing the previous
                // player's avatar.
                avatarSpr = GameSparksManager.Instance.defaultIcon;
                this.pressBtn.onClick.RemoveAllListeners();
                this.pressBtn.onClick.AddListener(()=>{
                    MainMenu.instand.panelLoading.gameObject.SetActive(true);
                    GameSparksManager.Instance.GetInfomationUser(this,2);
                });

                nameTxt.text = photonPlayer.NickName;
                if (photonPlayer.IsMasterClient)
                {
                    mainImage.color = new Color32(52, 162, 128, 255);
                }
                else
                {
                    mainImage.color = new Color32(138, 221, 234, 255);
                }

                // The host's client sees kick buttons for everyone except itself and no role
                // labels. Other clients see a host or guest label instead.
                if (PhotonNetwork.isMasterClient)
                {
                    //host
                    if (!photonPlayer.IsLocal)
                    {
                        kickBtn.gameObject.SetActive(true);
                        kickBtn.onClick.RemoveAllListeners();
                        kickBtn.onClick.AddListener(() =>
                        {
                            // Master status is checked again at click time, because it can change
                            // after the listener was attached.
                            if (PhotonNetwork.isMasterClient)
                            {
                                PhotonNetwork.CloseConnection(photonPlayer);
                                FabricTrackEvent.SendLogEventCustom("Kick Player", null, false);
                            }
                        });
                    }
                    else
                    {
                        kickBtn.gameObject.SetActive(false);
                    }
                    textIsMaster.gameObject.SetActive(false);
                    textIsMember.gameObject.SetActive(false);
                }
                else
                {
                    //not host
                    kickBtn.gameObject.SetActive(false);
                    if (photonPlayer.IsMasterClient)
                    {
                        textIsMaster.gameObject.SetActive(true);
                        textIsMember.gameObject.SetActive(false);
                    }
                    else
                    {
                        textIsMember.gameObject.SetActive(true);
                        textIsMaster.gameObject.SetActive(false);
                    }
                }

                // Fields are separated by '_' in this order: avatar, level, trophies, skills. The
                // avatar field is "kind|value" and the skills field is '|'-separated indices. For
                // example, "1|3_12_4500_0|2" gives icon 3, level "12", trophies "4,500", and
                // skills 0 and 2 in the first two slots.
                if (photonPlayer.CustomProperties.ContainsKey("allUserProperties"))
                {
                    // A missing or non-string value becomes empty. Split always returns at least
                    // one element, so fields[0] can be read.
                    string allProperties = photonPlayer.CustomProperties["allUserProperties"] as string ?? string.Empty;
                    string[] fields = allProperties.Split('_');

                    string[] avatarArr = fields[0].Split('|');
                    // Kind "1" uses a built-in icon only when the index parses and is in range;
                    // otherwise the default icon stays. Kind "2" passes the value and this row to
                    // GetAvatar.
                    if (avatarArr[0] == "1")
                    {
                        int avatarIndex;
                        if (avatarArr.Length > 1 && int.TryParse(avatarArr[1], out avatarIndex) && InRange(GameSparksManager.Instance.avatarIcon, avatarIndex))
                        {
                            avatarSpr = GameSparksManager.Instance.avatarIcon[avatarIndex];
                        }
                    }
                    else if (avatarArr[0] == "2" && avatarArr.Length > 1)
                    {
						avatarSpr = GameSparksManager.Instance.defaultIcon;
						GameSparksManager.Instance.GetAvatar(this, avatarArr [1]);
                    }

                    // Level is shown as received, without parsing, and "0" is shown when it is
                    // missing.
                    levelTxt.text = fields.Length > 1 ? "" + fields[1] : "0";
                    int trophies;
                    trophiesTxt.text = (fields.Length > 2 && int.TryParse("" + fields[2], out trophies)) ? trophies.ToString("#,##0") : "0";
                    string[] skillArr = fields.Length > 3 ? fields[3].Split('|') : new string[0];
                    // Slots past the end of skillArr keep their current sprite. Unparsable or
                    // out-of-range entries show rec_home.
                    for (int i = 0; i < this.skillImgArr.Length; i++)
                    {
                        int index;
                        if (i < skillArr.Length && int.TryParse(skillArr[i], out index) && index >= 0 && InRange(GameSparksManager.Instance.configGame.skillInfomations, index))
                        {
                            this.skillImgArr[i].sprite = GameSparksManager.Instance.configGame.skillInfomations[index].skillImageActive;
                        }
                        else if (i < skillArr.Length)
                        {
                            this.skillImgArr[i].sprite = MainMenu.instand.rec_home;
                        }
                    }
                }
                else
                {
                    avatarSpr = GameSparksManager.Instance.defaultIcon;
                    levelTxt.text = "0";
                    trophiesTxt.text = "0";
                    for (int i = 0; i < this.skillImgArr.Length; i++)
                    {
                        this.skillImgArr[i].sprite = MainMenu.instand.rec_home;
                    }
                }
            }
        }

        /// <summary>
        /// Returns false for a null list or any index outside 0..Count-1.
        /// </summary>
        private static bool InRange<T>(System.Collections.Generic.IList<T> list, int index)
        {
            return list != null && index >= 0 && index < list.Count;
        }

        void Update()
        {
            this.avatarImg.sprite = avatarSpr;
        }
        #endregion
    }
}
