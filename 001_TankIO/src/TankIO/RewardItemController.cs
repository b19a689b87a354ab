/*
 * One reward cell of the leaderboard: the prize of a tier of places (LeaderboardManager's top 3,
 * 8 and 20). Item is the prize as amounts joined by '|', in the order of the cell's texts, as the
 * daily champion reward is written (DailyChampionResultManager); an amount of 0 hides its part of
 * the cell, the text's parent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    public class RewardItemController : MonoBehaviour
    {
        public List<Text> amountTxts;

        private string item;

        public string Item
        {
            get
            {
                return item;
            }
            set
            {
                item = value;
                OnChangeItem();
            }
        }

        private void OnChangeItem()
        {
            string[] amounts = item.Split('|');
            for (int i = 0; i < amountTxts.Count; i++)
            {
                int amount = 0;
                if (i < amounts.Length)
                {
                    int.TryParse(amounts[i], out amount);
                }
                amountTxts[i].text = amount.ToString("#,##0");
                amountTxts[i].transform.parent.gameObject.SetActive(amount != 0);
            }
        }
    }
}
