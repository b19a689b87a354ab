/*
 * Fills one row of the leaderboard UI from a UserItem. SetItem draws an ordinary row, or a "..."
 * placeholder when the item is null. SetMine draws the local user's row, taking rank and score
 * from the today or this-week list that leaderboardManager currently shows. The displayed level is
 * derived from EXP against the ApplicationUser.AllEXPForLevel thresholds. Update keeps copying the
 * item's avatarSpr into the Image, so a sprite assigned to the item after the row is filled still
 * appears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace TankIO
{
    public class LeaderboardItem : MonoBehaviour
    {
        public Button btnInfomationPlayer;
        public Text IDInRank;
        public Image Avatar;
        public Text DisplayName;
        public Text Country;
        public Text Level;
        public Text Score;
        /// <summary>
        /// Data the row was last filled with. Update reads its avatarSpr every frame.
        /// </summary>
        public UserItem item;
        // Use this for initialization
        void Start()
        {
        }
        /// <summary>
        /// Listeners are removed first so a reused row never fires clicks for an older item. A null
        /// item leaves the button without a listener and hides the avatar, level and score groups.
        /// </summary>
        public void SetItem(UserItem item,int id)
        {
            this.item = item;
            btnInfomationPlayer.onClick.RemoveAllListeners();
            if (item == null)
            {
                Avatar.transform.parent.parent.gameObject.SetActive(false);
                IDInRank.text = id.ToString();
                DisplayName.text = "...";
                // Some row layouts have no Country text. In that case the country and period
                // labels are left untouched.
                if (Country == null)
                {
                    
                }
                else
                {
                    Country.gameObject.SetActive(false);
                    // Child 5 of child 0 is expected to hold a Text that shows the leaderboard
                    // period, so this depends on the row's hierarchy order.
                    transform.GetChild(0).GetChild(5).gameObject.SetActive(false);
                }
                Level.transform.parent.gameObject.SetActive(false);
                Score.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                btnInfomationPlayer.onClick.AddListener(() =>
                {
                    MainMenu.instand.leaderboardManager.PressInfomationUser(item);
                });
                Avatar.transform.parent.parent.gameObject.SetActive(true);
                if (item.avatarSpr == null)
                {
                    Avatar.sprite = GameSparksManager.Instance.defaultIcon;
                }
                else
                {
                    Avatar.sprite = item.avatarSpr;
                }
                
                IDInRank.text = id.ToString();
                DisplayName.text = item.DisplayName;
                if (Country == null)
                {

                }
                else
                {
                    Country.gameObject.SetActive(true);
                    string textCountry = LocalizationText.GetText("country");
                    string textToday = LocalizationText.GetText("today");
                    string textThisWeek = LocalizationText.GetText("thisWeek");
                    // A null country code shows as US. Otherwise it is upper-cased, so "vn"
                    // becomes "VN".
                    if (item.CountryCode == null)
                    {
                        Country.text = textCountry + ": US";
                    }
                    else
                    {
                        Country.text = textCountry + ": " + item.CountryCode.ToUpper();
                    }
                    transform.GetChild(0).GetChild(5).gameObject.SetActive(true);

                    if (MainMenu.instand.leaderboardManager.isLeaderboardToday)
                    {
                        transform.GetChild(0).GetChild(5).GetComponent<Text>().text = textToday;
                    }
                    else 
                    {
                        transform.GetChild(0).GetChild(5).GetComponent<Text>().text = textThisWeek;
                    }
                }
                    Level.transform.parent.gameObject.SetActive(true);
                // "#,##0" groups thousands with no decimals, so 12345 shows as "12,345".
                Level.text = GetCurrentLevelFromEXP(item.EXP).ToString("#,##0");
                Score.transform.parent.gameObject.SetActive(true);
                Score.text = item.Score.ToString("#,##0");
            }
        }
        /// <summary>
        /// Looks up the local user in the active list by UID. The scan stops at the first null
        /// entry, so entries after a null are never checked. On a match the list's rankID and Score
        /// replace the passed values; otherwise the row shows id and item.Score.
        /// </summary>
        public void SetMine(UserItem item,int id)
        {
            this.item = item;
            Score.text = item.Score.ToString("#,##0");
            bool isOnLeaderboard = false;
            if (MainMenu.instand.leaderboardManager.isLeaderboardToday)
            {
                if (MainMenu.instand.leaderboardManager.LeaderboardsToday != null)
                {
                    foreach (UserItem u in MainMenu.instand.leaderboardManager.LeaderboardsToday)
                    {
                        if (u == null)
                        {
                            break;
                        }
                        else
                        {
                            if (u.UID == item.UID)
                            {
                                isOnLeaderboard = true;
                                IDInRank.text = u.rankID.ToString();
                                Score.text = u.Score.ToString("#,##0");
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                if (MainMenu.instand.leaderboardManager.LeaderboardsThisWeek != null)
                {
                    foreach (UserItem u in MainMenu.instand.leaderboardManager.LeaderboardsThisWeek)
                    {
                        if (u == null)
                        {
                            break;
                        }
                        else
                        {
                            if (u.UID == item.UID)
                            {
                                isOnLeaderboard = true;
                                IDInRank.text = u.rankID.ToString();
                                Debug.Log("rankId : " +u.rankID);
                                Score.text = u.Score.ToString("#,##0");
                                break;
                            }
                        }
                    }
                }
            }
            if (!isOnLeaderboard)
            {
                IDInRank.text = id.ToString();
            }
            if (item.avatarSpr == null)
            {
                this.Avatar.sprite = GameSparksManager.Instance.defaultIcon;
            }
            else
            {
                this.Avatar.sprite = item.avatarSpr;
            }
            btnInfomationPlayer.onClick.RemoveAllListeners();
            btnInfomationPlayer.onClick.AddListener(() =>
            {
                MainMenu.instand.leaderboardManager.PressInfomationUser(item);
            });
            DisplayName.text = item.DisplayName;
            Level.text =GetCurrentLevelFromEXP(item.EXP).ToString("#,##0");
        }

        /// <summary>
        /// Downloads an image with WWW, then wraps the whole texture in a sprite with a centred
        /// pivot at 100 pixels per unit.
        /// </summary>
        IEnumerator GetAvatar(string avatarLink)
        {
            WWW www = new WWW(avatarLink);
            yield return www;
            Rect rec = new Rect(0, 0, www.texture.width, www.texture.height);
            this.Avatar.sprite = Sprite.Create(www.texture, rec, new Vector2(0.5f, 0.5f), 100);
        }

        /// <summary>
        /// The thresholds give the minimum EXP for each level, in rising order. With thresholds {0,
        /// 100, 300}: EXP 50 gives level 1, EXP 150 gives level 2 (150 &gt; 99 and 150 &lt; 300),
        /// and EXP 300 or more gives level 3 through the early return. EXP below the first
        /// threshold gives 0.
        /// </summary>
        public int GetCurrentLevelFromEXP(int EXP)
        {
            int newLevel = 0;
            if (EXP >= ApplicationUser.AllEXPForLevel[ApplicationUser.AllEXPForLevel.Length - 1])
            {
                newLevel = ApplicationUser.AllEXPForLevel.Length;
                return newLevel;
            }
            for (int i = 0; i < ApplicationUser.AllEXPForLevel.Length - 1; i++)
            {
                if (EXP > ApplicationUser.AllEXPForLevel[i] - 1 && EXP < ApplicationUser.AllEXPForLevel[i + 1])
                {
                    newLevel = i + 1;
                    break;
                }
            }
            return newLevel;
        }
        // Update is called once per frame
        void Update()
        {
            // Re-applies the item's sprite every frame, so an avatar that is set on the item later
            // replaces the default icon chosen in SetItem or SetMine.
            if (item != null && item.avatarSpr != null)
            {
                Avatar.sprite = item.avatarSpr;
            }
        }
    }
}
