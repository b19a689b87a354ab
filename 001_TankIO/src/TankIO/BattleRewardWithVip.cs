using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    /// <summary>
    /// The reward panel at the end of a battle: the EXP, coins, treasure cards and battle box won
    /// (VIP shares included by UIGame), the player's placement medal, and the battle box drawn for
    /// the placement. Sits on an active object of the battle scene; rewardPanel is the panel itself.
    /// </summary>
    public class BattleRewardWithVip : MonoBehaviour
    {
        public static BattleRewardWithVip instance;

        public GameObject rewardPanel;
        public Text exp_txt;
        public Text coin_txt;
        public Text card_txt;
        public Text boxName_txt;
        public Image box_img;
        // Box pictures by box id, in the order of TreasureManager.originNameBoxArr.
        public Sprite[] boxSprs;
        // Shown to VIP players, whose rewards hold the VIP share.
        public GameObject vipBonus_obj;
        // The placement medal, by rank (0 = first); places past the last medal show none.
        public Image rankSymbol_img;
        public Sprite[] rankSymbolSprs;

        // Battle boxes a placement can draw: wooden, bronze, silver, golden, platinum (box ids),
        // with their chances in percent for the winner, the rest of the top half, and the others.
        static readonly int[] boxIds = new int[] { 6, 0, 1, 2, 3 };
        static readonly int[] firstChances = new int[] { 0, 40, 35, 20, 5 };
        static readonly int[] topChances = new int[] { 30, 45, 20, 5, 0 };
        static readonly int[] otherChances = new int[] { 70, 25, 5, 0, 0 };

        void Awake()
        {
            instance = this;
        }

        // The top half of the battle's tanks (players and bots), the middle place of an odd count included.
        public bool IsPlayerInTop(byte rank, int playerCount)
        {
            return rank * 2 < playerCount;
        }

        public int GetRandomBoxReward(int rank, int playerCount)
        {
            int[] chances;
            if (rank == 0)
            {
                chances = firstChances;
            }
            else if (IsPlayerInTop((byte)rank, playerCount))
            {
                chances = topChances;
            }
            else
            {
                chances = otherChances;
            }
            int roll = Random.Range(0, 100);
            for (int i = 0; i < chances.Length; i++)
            {
                roll -= chances[i];
                if (roll < 0)
                {
                    return boxIds[i];
                }
            }
            return boxIds[0];
        }

        // The medal of the placement UIGame kept in GameSparksManager.lastBattlePosition.
        public void GetPayerRankSymbol()
        {
            byte rank = GameSparksManager.Instance.lastBattlePosition;
            if (rank < rankSymbolSprs.Length)
            {
                rankSymbol_img.sprite = rankSymbolSprs[rank];
                rankSymbol_img.gameObject.SetActive(true);
            }
            else
            {
                rankSymbol_img.gameObject.SetActive(false);
            }
        }

        public void ShowRewardPanel(int exp, int coin, int card, int boxId)
        {
            exp_txt.text = exp.ToString();
            coin_txt.text = coin.ToString();
            card_txt.text = card.ToString();
            boxName_txt.text = TreasureManager.nameBoxArr[boxId];
            box_img.sprite = boxSprs[boxId];
            vipBonus_obj.SetActive(GameSparksManager.Instance.applicationUser.vip > 0);
            rewardPanel.SetActive(true);
        }
    }
}
