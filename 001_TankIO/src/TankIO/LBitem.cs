/*
 * Shows one leaderboard row: name, rank, net score, avatar and level, with the name, rank and
 * score coloured by the team entry that item.IDUser indexes. SetItem fills the row and shows it,
 * and SetNull hides it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    public class LBitem : MonoBehaviour
    {
        public Text name_txt;
        public Text rank_txt;
        public Text score_txt;
        public Image avarta_img;
        public Text plv_txt;

        public void SetItem(ScoreItem item, byte rankID)
        {
            name_txt.text = item.Playername;
            rank_txt.text = rankID.ToString();
            // The net score is destroyed minus destroyed-by, cast to short. For example, 5 and 8
            // give -3.
            score_txt.text = ((short)(item.Destroyed - item.Bedestroyed)).ToString();
            avarta_img.sprite = item.AvatarSprite;
            plv_txt.text = item.Level.ToString();
            Color c = GameController.GetInstance().teams[item.IDUser].color;
            name_txt.color = c;
            rank_txt.color = c;
            score_txt.color = c;
            gameObject.SetActive(true);
        }

        public void SetNull()
        {
            gameObject.SetActive(false);
        }
    }
}
