/*
 * A bonus pickup that sends a nearby bot after it when spawned and removes itself after 15
 * seconds. When a Player or AIPlayer tank touches it, it plays the pickup effect and sound and
 * destroys itself. Only the client that owns the touching player adds the reward and shows the
 * bonus notice. isTaken marks the pickup as taken, so a later trigger before destruction only
 * destroys it again.
 */
using UnityEngine;

using TankIO;

public class onTouchBonusobj : MonoBehaviour {
    /// <summary>
    /// Destroy takes effect at the end of the frame, so a second trigger in the same frame finds
    /// this true and gives no second reward.
    /// </summary>
    bool isTaken = false;

      
    /// <summary>
    /// 0 and 1 give coins scaled by GifManager.mapindex, 2 gives one gem, 3 adds a gift count, and
    /// 4 gives energy to non-VIP users; any other value gives nothing but still shows the notice.
    /// </summary>
    public int BonusType = 0;

    public GameObject explosionFX;
    public AudioClip explosionClip;

    void Start () {

        // Only the first active bot within 7 units is sent to pick it up, because of the break;
        // bots farther away ignore it.
        foreach (SmartBot bot in  GameController.GetInstance().listSmartBot)
        {
            if (bot.gameObject.activeSelf)
            {
                if(Vector3.Distance(bot.transform.position, this.transform.position) < 7)
                {
                    bot.transPick = this.transform;
                    bot.state = SmartBot.State.PICK;
                    Debug.Log(bot.gameObject.name);
                    break;
                }                
            }
        }
        
        // Despawns after 15 seconds if nobody collects it.
        Destroy(this.gameObject, 15f);

    }




    // Update is called once per frame
    void Update () {
		

	}
    void OnTriggerEnter(Collider col)
    {
        if (isTaken == true)
        {
            Destroy(this.gameObject);
        }
        else
        {
            GameObject other = col.gameObject;

            if (other.tag == "Player")
            {
                isTaken = true;
             
                Player target = other.GetComponent<Player>();
               

                // Every client runs this trigger, so the reward is credited only on the owning
                // client to avoid counting it once per client.
                if (target.photonView.isMine)
                {
                    if (BonusType == 0)
                    {
                        // Example: with mapindex 3, type 0 adds 30 coins and type 1 adds 15.
                        GameController.GetInstance().totalCoinObtained += 10 * GifManager.mapindex;
                    }
                    else if (BonusType == 1)
                    {
                        GameController.GetInstance().totalCoinObtained += 5*GifManager.mapindex;
                    }
                    else if (BonusType == 2)
                    {
                        GameController.GetInstance().totalGemObtained += 1;
                    }
                    else if (BonusType == 3)
                    {
                        GameSparksManager.Instance.giftSceneCount += 1;
                    }
                    else if (BonusType == 4)
                    {
                        // VIP users (vip not 0) get no energy, yet ShowBonus below still runs for
                        // them.
                        if (GameSparksManager.Instance.applicationUser.vip == 0)
                        GameController.GetInstance().totalEnegyObtained += 1;
                    }
                    NotifyManager.instant.ShowBonus(BonusType);
                }

                if (explosionFX)
                {
                    PoolManager.Spawn(explosionFX, this.transform.position, this.transform.rotation);

                }

                if (explosionClip)
                {
                    AudioManager.Play3D(explosionClip, this.transform.position, 0.0f);
                }
               

                Destroy(gameObject);
            }
            else if (other.tag == "AIPlayer")
            {
                // AI tanks use up the bonus without any reward being recorded.
                isTaken = true;
                if (explosionFX)
                {
                    PoolManager.Spawn(explosionFX, this.transform.position, this.transform.rotation);
                }

                if (explosionClip)
                {
                    AudioManager.Play3D(explosionClip, this.transform.position, 0.0f);
                }


                Destroy(gameObject);
            }
        }
       

    }
}
