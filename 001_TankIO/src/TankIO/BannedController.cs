using System;
using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    /// <summary>
    /// The ban screen of the menu (MainMenu.bannedController): GameSparksManager.BannedPlayer
    /// opens it with the ban's code and length. Its button quits the game.
    /// </summary>
    public class BannedController : MonoBehaviour
    {
        public Text reasonTxt;
        public Text timeTxt;

        // duration: the ban's length in seconds.
        public void Show(string reason, int duration)
        {
            reasonTxt.text = reason;
            TimeSpan time = TimeSpan.FromSeconds(duration);
            timeTxt.text = string.Format("{0}d {1:00}h {2:00}m", time.Days, time.Hours, time.Minutes);
            gameObject.SetActive(true);
        }

        public void PressQuit()
        {
            Application.Quit();
        }
    }
}
