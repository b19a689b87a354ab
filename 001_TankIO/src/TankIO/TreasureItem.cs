/*
 * Fills one reward row with a sprite, an amount and a name chosen by reward type, and hides the
 * row when it is given no reward.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    public class TreasureItem : MonoBehaviour
    {
        public Text countReceiveNormalText;
        public Image receiveGiftImg;
        public Text receiveNameGiftText;

        public void SetItem(TreasureManager.TreasureOneItem item)
        {
            if (item == null)
            {
                gameObject.SetActive(false);
            }
            else
            {
                receiveGiftImg.sprite = item.spriteTreasure;
                countReceiveNormalText.text = item.count.ToString();

                // Types 0, 1, 3 and 4 use localized names, while type 2 always shows "EXP". Any
                // other type leaves the previous name in place.
                if (item.typeTreasure == 0)
                {
                    receiveNameGiftText.text = LocalizationText.GetText("coin");
                }
                else if (item.typeTreasure == 1)
                {
                    receiveNameGiftText.text = LocalizationText.GetText("gem");
                }
                else if (item.typeTreasure == 2)
                {
                    receiveNameGiftText.text = "EXP";
                }
                else if (item.typeTreasure == 3)
                {
                    receiveNameGiftText.text = LocalizationText.GetText("skillCard");
                }
                else if (item.typeTreasure == 4)
                {
                    receiveNameGiftText.text = LocalizationText.GetText("tankCard");
                }
            }
        }


    }
}
