using UnityEngine;

namespace TankIO
{
    /// <summary>
    /// The language picker of the main menu, shown at the first start until a language is chosen
    /// (PlayerPrefs "mylanguages"), and the display names of the tank skins.
    /// </summary>
    public class LanguagesController : MonoBehaviour
    {
        public static LanguagesController instance;

        public GameObject chooseLangPanel;

        void Awake()
        {
            instance = this;
        }

        public void ShowChooseLangPanelAtStart()
        {
            if (!PlayerPrefs.HasKey("mylanguages"))
            {
                chooseLangPanel.SetActive(true);
            }
        }

        // Button handler of the picker: lang is the name of a text file, e.g. "English".
        public void ChooseLanguage(string lang)
        {
            PlayerPrefs.SetString("mylanguages", lang);
            LocalizationText.SetLanguage(lang);
            LocalizationUpdateComponentText.SetBoxNameLocalization();
            chooseLangPanel.SetActive(false);
        }

        // The skin's name is its text key; a skin with no text keeps its own name.
        public static string GetSkinNameLocalziation(string skinName)
        {
            return LocalizationText.GetText(skinName);
        }
    }
}
