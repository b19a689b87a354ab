/*
 * Acts as the robot pickup zone: a player who stays inside its trigger for two seconds is promoted
 * with UpToLV5, the level label is set to "5", the robot and its marker are hidden and the manager
 * is notified. The ring image starts full on entry and drains as the timer runs, for example to
 * 0.25 after 1.5 seconds; leaving resets the timer and empties the ring. The helper hand is hidden
 * while the player is inside and shown again on exit.
 */
using UnityEngine;

namespace TankIO
{
    public class TutorialRobotOfMatch : MonoBehaviour
    {
        public UnityEngine.UI.Image imgRound;
        private bool isCreateBot;
        float holdTime = 2f;
        private float timer = 2f;

        private void OnEnable()
        {
            // Re-enabling the robot restarts the hold at the full two seconds.
            timer = 2f;
        }

        private void Start()
        {
            imgRound.fillAmount = 0;
        }
        private void OnTriggerEnter(Collider coll)
        {
            if (coll.tag == "Player")
            {
                imgRound.fillAmount = 1;
                timer = holdTime;
            }
        }

        private void OnTriggerStay(Collider coll)
        {
            if (coll.tag == "Player")
            {
                TutorialGameManager.Instance.localPlayer.hand.gameObject.SetActive(false);
                timer -= Time.deltaTime;
                imgRound.fillAmount = timer / holdTime;
                // Runs only while the player is still inside; when the robot is hidden here its
                // trigger stops.
                if (timer <= 0)
                {
                    TutorialGameManager.Instance.localPlayer.UpToLV5();
                    TutorialGameManager.Instance.lvTank.text = "5";
                    TutorialGameManager.Instance.tutorialRobotOfMatch.gameObject.SetActive(false);
                    TutorialGameManager.Instance.tutorialRobotOfMatch.transform.parent.GetChild(2).GetChild(0).gameObject.SetActive(false);
                    TutorialGameManager.Instance.NotifyLastMatch();
                    if (!isCreateBot)
                    {
                        isCreateBot = true;
                    }
                }
            }
        }

        private void OnTriggerExit(Collider coll)
        {
            if (coll.tag == "Player")
            {
                TutorialGameManager.Instance.localPlayer.hand.gameObject.SetActive(true);
                timer = 2f;
                imgRound.fillAmount = 0;
            }
        }
    }
}
