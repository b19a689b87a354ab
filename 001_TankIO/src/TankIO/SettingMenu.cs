/*
 * Shows and toggles the sound, music and notification settings and edits the quick-chat phrases
 * used in game. A setting counts as off whenever its PlayerPrefs key exists, whatever value it
 * holds, so the toggles add or delete the key. onoffList_obj holds pairs of icons: the on icon at
 * even indices 0, 2 and 4, and the off icon at the odd index after each. Phrases are stored as one
 * '|'-joined string under chatTextInGame, with the config's promotionStr as the fallback when
 * nothing has been saved.
 */
using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    public class SettingMenu : MonoBehaviour
    {
        public GameObject[] listBtnSetting;
        public Button[] btnList;

        public List<InputField> chatTextsInGame;
        public GameObject[] onoffList_obj;

        void OnEnable()
        {
            Debug.Log("OnEnable Setting");
            // Only the icons are synced here; the mixer levels are changed by the Press methods.
            if (PlayerPrefs.HasKey("soundoff"))
            {
                onoffList_obj[0].SetActive(false);
                onoffList_obj[1].SetActive(true);
            }
            else
            {
                onoffList_obj[0].SetActive(true);
                onoffList_obj[1].SetActive(false);
            }

            if (PlayerPrefs.HasKey("musicoff"))
            {
                onoffList_obj[2].SetActive(false);
                onoffList_obj[3].SetActive(true);
            }
            else
            {
                onoffList_obj[2].SetActive(true);
                onoffList_obj[3].SetActive(false);
            }

            if (PlayerPrefs.HasKey("notioff"))
            {
                onoffList_obj[4].SetActive(false);
                onoffList_obj[5].SetActive(true);
            }
            else
            {
                onoffList_obj[4].SetActive(true);
                onoffList_obj[5].SetActive(false);
            }


            // The string must split into at least four parts, and into at least as many as there
            // are input fields, or the indexing below throws.
            string[] capList = PlayerPrefs.GetString("chatTextInGame", GameSparksManager.Instance.configGame.promotionStr).Split('|');

            // Slots 0 to 3 always show the localized defaults, whatever was saved; only later
            // slots come from the stored string.
            capList[0] = LocalizationText.GetText("chatTextDefault1");
            capList[1] = LocalizationText.GetText("chatTextDefault2");
            capList[2] = LocalizationText.GetText("chatTextDefault3");
            capList[3] = LocalizationText.GetText("chatTextDefault4");

            for (int i = 0; i < chatTextsInGame.Count; ++i)
            {
                chatTextsInGame[i].text = capList[i];
            }
        }

        void Start()
        {
            OnEnable();
        }

        public void PressSound()
        {
           if(PlayerPrefs.HasKey("soundoff"))
            {
                onoffList_obj[0].SetActive(true);
                onoffList_obj[1].SetActive(false);
                PlayerPrefs.DeleteKey("soundoff");
                // 0.02 is the level set when the group is on, and -80 dB, the bottom of the Unity
                // mixer range, silences it; PressMusic uses the same pair.
                MainMenu.instand.masterMixer.SetFloat("Sound", 0.02f);
            }
            else
            {
                onoffList_obj[0].SetActive(false);
                onoffList_obj[1].SetActive(true);
                PlayerPrefs.SetInt("soundoff", 0);
                MainMenu.instand.masterMixer.SetFloat("Sound", -80f);
            }
        }

        public void PressMusic()
        {
            if (PlayerPrefs.HasKey("musicoff"))
            {
                onoffList_obj[2].SetActive(true);
                onoffList_obj[3].SetActive(false);
                PlayerPrefs.DeleteKey("musicoff");
                MainMenu.instand.masterMixer.SetFloat("Music", 0.02f);
            }
            else
            {
                onoffList_obj[2].SetActive(false);
                onoffList_obj[3].SetActive(true);
                PlayerPrefs.SetInt("musicoff", 0);
                MainMenu.instand.masterMixer.SetFloat("Music", -80f);
            }
        }

        public void PressNoti()
        {
            // Only the flag and its icons change here; no audio is touched.
            if (PlayerPrefs.HasKey("notioff"))
            {
                onoffList_obj[4].SetActive(true);
                onoffList_obj[5].SetActive(false);
                PlayerPrefs.DeleteKey("notioff");
            }
            else
            {
                onoffList_obj[4].SetActive(false);
                onoffList_obj[5].SetActive(true);
                PlayerPrefs.SetInt("notioff", 0);
            }
        }

        public void OnChangeTextChatInGame()
        {
            string[] capList = PlayerPrefs.GetString("chatTextInGame", GameSparksManager.Instance.configGame.promotionStr).Split('|');

            bool isInit = false;

            for (int i = 0; i < chatTextsInGame.Count; ++i)
            {
                // Any emptied field is refilled from the saved string, and nothing is saved in
                // that case, so clearing a phrase restores its previous text.
                if (string.IsNullOrEmpty(chatTextsInGame[i].text))
                {
                    chatTextsInGame[i].text = capList[i];
                    isInit = true;
                }
            }

            if (!isInit)
            {
                // Example: fields "Hi", "GG" and "Help" are saved as "Hi|GG|Help"; a '|' typed
                // into a phrase becomes an extra separator on the next read and shifts the later
                // phrases.
                string newCaps = chatTextsInGame[0].text;
                for (int i = 1; i < chatTextsInGame.Count; ++i)
                {
                    newCaps += "|" + chatTextsInGame[i].text;
                }

                PlayerPrefs.SetString("chatTextInGame", newCaps);
            }
        }

        /// <summary>
        /// Each Contact method passes a fixed page address to Application.OpenURL, which opens it
        /// outside the game.
        /// </summary>
        public void ContactFacebookFanPage()
        {
            Application.OpenURL("https://www.facebook.com/groups/example-fan-group/");
        }

        public void ContactChanelYoutube()
        {
            Application.OpenURL("https://www.youtube.com/channel/example-channel/about");
        }

        public void ContactTwitterPage()
        {
            Application.OpenURL("https://twitter.com/examplegame");
        }

        public void ContactInstagamPage()
        {
            Application.OpenURL("https://www.instagram.com/examplegame/?hl=en");
        }

        public void ContactWebsiteTankRaid()
        {
            Application.OpenURL("http://www.game-site.example/");
        }
    }

}
