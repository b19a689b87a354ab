/*
 * Spawns pickup gifts during a multiplayer match. The master client calls CreateGif for a free
 * spawn index, and SpawnGift picks a type, waits 30 to 44 seconds and broadcasts it through the
 * GiftMsg RPC. Repawn then shows a warning marker at that point for six seconds before placing the
 * gift and marking the index occupied, which stops CreateGif from scheduling it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TankIO
{
    public class GifManager : MonoBehaviour
    {

        public Transform[] spawnPos;
        public static GifManager instant;
        public Transform gif_obj;
        public Transform alertPos_obj;
        public Transform[] Wor_canvas;
        public static bool isSpawned;
        public bool[] GifListinfo;
        public int[] Giftypeinfo;
        public bool[] CreatedGif;
        public static int mapindex = 1;
        void Start()
        {
            instant = this;


        }

        bool CheckIsDump(int type)
        {
            for (int i = 0; i < Giftypeinfo.Length; i++)
            {
                if (Giftypeinfo[i] == type)
                {
                    return true;
                }
            }
            return false;
        }

        private int maximumCard = 3;
        /// <summary>
        /// Random.Range(0, 8) yields 0 to 7. Through CreatedGif, every type except 4 is handed out
        /// only once per manager, and a repeat becomes type 4. maximumCard starts at 3, and each
        /// roll of 7 adds one before the comparison. The type is stored in Giftypeinfo before the
        /// wait.
        /// </summary>
        public IEnumerator SpawnGift(int time, int index)
        {
            int type = Random.Range(0, 8);

            if (type == 7)
            {
                maximumCard++;
                if (maximumCard == 3)
                {
                    type = 5;
                }
            }

            if (CreatedGif[type] && type != 4)
            {
                type = 4;
            }
            else
            {
                CreatedGif[type] = true;
            }

            Giftypeinfo[index] = type;
            yield return new WaitForSeconds(time);

            // The RPC is skipped if the room was left during the wait.
            if (PhotonNetwork.inRoom)
            {
                GameController.GetInstance().photonView.RPC("GiftMsg", PhotonTargets.All, (byte)index, (byte)type);
            }
        }


        public void Repawn(byte pos, byte type)
        {
            StartCoroutine(notiPosAlert(pos, type));
        }
        /// <summary>
        /// The gift appears at the spawn point's second child, where the alert was shown, once the
        /// alert's six-second lifetime ends.
        /// </summary>
        IEnumerator notiPosAlert(byte pos, byte type)
        {
            GameObject alert = Instantiate(alertPos_obj.gameObject, spawnPos[pos].transform.GetChild(1).position, Quaternion.identity);
            alert.transform.parent = transform;
            Destroy(alert, 6);
            yield return new WaitForSeconds(6);

            GameObject gif = Instantiate(gif_obj.gameObject, spawnPos[pos].transform.GetChild(1).position, Quaternion.identity);
            gif.GetComponent<Gif_Obj>().type = type;
            gif.GetComponent<Gif_Obj>().CheckType();
            gif.GetComponent<Gif_Obj>().index = pos;
            gif.transform.parent = transform;
            GifListinfo[pos] = true;
        }
        public void CreateGif(int index)
        {
            if (!PhotonNetwork.isMasterClient)
            {
                return;
            }
            if (!this.gameObject.activeSelf)
            {
                return;
            }
            if (GifListinfo[index])
            {
                return;
            }
            // Integer Random.Range excludes its upper bound, so the delay is 30 to 44 seconds.
            int time = Random.Range(30, 45);
            StartCoroutine(SpawnGift(time, index));
        }
    }
}
