/*
 * Drives the single roaming bonus pickup over Photon, registering itself with GameController on
 * Start. When the local player's own tank touches it, or a bot does on the master client, it
 * broadcasts Despawn so every client destroys it. Only the local player gets the notice and the
 * giftSceneCount increment. Respawn moves it to frogMother's position and reactivates it.
 */
using UnityEngine;
#pragma warning disable 618
namespace TankIO
{
    public class GiftInSceneController : Photon.MonoBehaviour
    {

        void Start()
        {
            GameController.GetInstance().giftInSceneController = this;
        }

        [PunRPC]
        void Respawn()
        {
            transform.position = GameController.GetInstance().frogMother.transform.position;

            gameObject.SetActive(true);

        }
        [PunRPC]
        void Despawn()
        {
            Destroy(gameObject);
        }
        void OnTriggerEnter(Collider coll)
        {
            if (coll.gameObject.tag == "Player")
            {
                Player p = coll.gameObject.GetComponent<Player>();
                if (p && p.photonView.isMine)
                {

                    photonView.RPC("Despawn", PhotonTargets.All);

                    NotifyManager.instant.ActiveNotify(7, -1);
                    GameSparksManager.Instance.giftSceneCount++;
                }
            }
            else if (coll.gameObject.tag == "AIPlayer")
            {
                // Bot pickups are reported only by the master client, so Despawn is sent once.
                if (PhotonNetwork.isMasterClient)
                {
                    photonView.RPC("Despawn", PhotonTargets.All);
                }
            }

        }

    }
}
#pragma warning restore 618
