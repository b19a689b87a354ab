using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace TankIO
{
    public class LoadingController : MonoBehaviour
    {
        public Text verson_txt;
        public Text toolstip_txt;
        public Text copyRight;
        void Start()
        {
            Debug.Log("wtf call me");
            ShowLoading();
        }

        private void ShowLoading()
        {
            if (PlayerPrefs.HasKey("mylanguages"))
            {
                LocalizationText.SetLanguage(PlayerPrefs.GetString("mylanguages"));
            }
            // Nothing is shown if the GameSparksManager singleton doesn't exist yet, including the
            // tip, which doesn't use the singleton itself.
            if (GameSparksManager.Instance != null)
            {
                if (toolstip_txt != null)
                {
                    string[] toolStrings = {
                        LocalizationText.GetText("loadingTip1"),
                        LocalizationText.GetText("loadingTip2"),
                        LocalizationText.GetText("loadingTip3"),
                        LocalizationText.GetText("loadingTip4"),
                        LocalizationText.GetText("loadingTip5"),
                        LocalizationText.GetText("loadingTip6"),
                        LocalizationText.GetText("loadingTip7"),
                        LocalizationText.GetText("loadingTip8"),
                        LocalizationText.GetText("loadingTip9"),
                        LocalizationText.GetText("loadingTip10"),
                        LocalizationText.GetText("loadingTip11"),
                        LocalizationText.GetText("loadingTip12"),
                        LocalizationText.GetText("loadingTip13"),
                        LocalizationText.GetText("loadingTip14"),
                        LocalizationText.GetText("loadingTip15")

                    };
                    // Unity's integer Random.Range excludes the upper bound, so the index is
                    // always between 0 and 14 across the 15 tips.
                    toolstip_txt.text = toolStrings[Random.Range(0, toolStrings.Length)];
                }

                if (verson_txt != null)
                {
                    verson_txt.text = GameSparksManager.Instance.appVersion;
                }

                if (copyRight != null)
                {
                    copyRight.text = GameSparksManager.Instance.copyRight;
                }

            }
        }

    }
}
