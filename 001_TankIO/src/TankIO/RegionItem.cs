/*
 * Shows a server region's name with its ping, coloured by latency, and wires the entry's button to
 * select that region. Each call rebuilds both the label text and the click handler.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    public class RegionItem : MonoBehaviour
    {
        public Button btnPress;
        public Text pingText;

        public void SetRegionPing(RegionPing regionPing)
        {
            // Ping above 300 ms is shown in red, 101 to 300 ms in yellow, and 100 ms or less in
            // green. For example, 150 ms shows yellow.
            if (regionPing.ping > 300)
            {
                pingText.text = regionPing.region.ToUpper() + "<color=#" + ColorUtility.ToHtmlStringRGB(Color.red) + "> " + regionPing.ping.ToString() + "ms</color>";
            }
            else if (regionPing.ping > 100)
            {
                pingText.text = regionPing.region.ToUpper() + "<color=#" + ColorUtility.ToHtmlStringRGB(Color.yellow) + "> " + regionPing.ping.ToString() + "ms</color>";
            }
            else
            {
                pingText.text = regionPing.region.ToUpper() + "<color=#" + ColorUtility.ToHtmlStringRGB(Color.green) + "> " + regionPing.ping.ToString() + "ms</color>";
            }

            // Clearing old listeners first lets a reused entry fire one handler, not one per call.
            btnPress.onClick.RemoveAllListeners();
            btnPress.onClick.AddListener(() =>
            {
                // The lambda captures regionPing, so a press selects the id passed to the latest
                // call.
                MainMenu.instand.PressSelectRegionPing(regionPing.id);
            });
        }
    }
}
