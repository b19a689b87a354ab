using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    /// <summary>
    /// The end-of-match screen (UIGame.gameOverMenu). UIGame.ShowGameOver writes the results into
    /// its texts; each stat text has a child Text for the points it gave.
    /// </summary>
    public class GameOver : MonoBehaviour
    {
        public Text fightrank;
        public Text curElo;
        public Text exp;
        public Text coin;
        public Text score;
        public Text stone_txt;
        public Text destroyed_txt;
        public Text beDestroy_txt;
        public Text strike_txt;
        public Text bot_destroyed_txt;
        public Text treasurecard_txt;

        // The medal of a placement, by rank (0 = first); places past the last medal show none.
        public Image rank_img;
        public Sprite[] rankSprs;

        public void SetRankSpr(byte rank)
        {
            if (rank < rankSprs.Length)
            {
                rank_img.sprite = rankSprs[rank];
                rank_img.gameObject.SetActive(true);
            }
            else
            {
                rank_img.gameObject.SetActive(false);
            }
        }
    }
}
