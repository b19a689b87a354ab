using System;
using UnityEngine;

namespace TankIO
{
    public class NotificationManager : MonoBehaviour
    {
        // The player's name, for the text of local push notifications (none on this platform).
        public static string pushName;
        public static NotificationManager instant;

        // The 24-hour comeback gift button; its click calls MainMenu.GetGif24h with this object.
        public GameObject gift24h_btn;

        void Awake()
        {
            instant = this;
        }

        // Shows the gift when the player left the game 24 hours ago or more.
        public void Check24h()
        {
            bool away24h = false;
            if (PlayerPrefs.HasKey("outTime"))
            {
                long outTime = long.Parse(PlayerPrefs.GetString("outTime"));
                away24h = DateTime.UtcNow.Ticks - outTime >= TimeSpan.TicksPerDay;
            }
            gift24h_btn.SetActive(away24h);
        }

        void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                SaveOutTime();
            }
        }

        void OnApplicationQuit()
        {
            SaveOutTime();
        }

        // The time the player left, as UTC ticks.
        private void SaveOutTime()
        {
            PlayerPrefs.SetString("outTime", DateTime.UtcNow.Ticks.ToString());
        }
    }
}
