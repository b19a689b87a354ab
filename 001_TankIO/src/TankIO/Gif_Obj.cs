/*
 * Runs a map box that tanks pick up on contact. Boxes with isLVType set run a timed capture that
 * ends by promoting the capturing tank to a super tank; the others hand over an upgrade of kind
 * type at once and destroy themselves. OnTriggerEnter claims the box for the first live tank by
 * storing it in Toucher. For capture boxes, Update then counts timeCanGet down from waitTime,
 * redraws the fill bar through OnGetTimeChange, and every 0.1 s broadcasts an RPC on the
 * GameController's photon view. A finished capture stops the countdown; OnTriggerExit, a disabled
 * toucher and DestroyMe all reset the capture state, and destroying a plain box frees its slot in
 * GifManager's arrays through OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 618
namespace TankIO
{
    public class Gif_Obj : Photon.MonoBehaviour
    {
        public GameObject explosionFX;

        public AudioClip explosionClip;
        /// <summary>
        /// When true the box is a timed capture point; when false it is an instant upgrade pickup
        /// whose model is picked by type.
        /// </summary>
        public bool isLVType;
        /// <summary>
        /// Upgrade kind: it selects the active entry of model_list and the marker colour, and it is
        /// the byte handed to TakeGif.
        /// </summary>
        public int type;
        /// <summary>
        /// Starts at -1; OnDestroy and cmdReActiveGif use it directly as a slot in GifManager's
        /// arrays, so a plain box needs it set before it is destroyed.
        /// </summary>
        public int index=-1;
        public GameObject[] model_list;
        public MeshRenderer meshBonus;


        public Image slide;
        private bool isStartGet;
        private GameObject[] listPlayerAndBot = new GameObject[8];
        /// <summary>
        /// Seconds left until the next progress broadcast; Update resets it to 0.1, so the capture
        /// bar is synced about ten times a second.
        /// </summary>
        private float sendrate =0.1f;
        /// <summary>
        /// The tank holding the box. Only the first tank to enter claims it, and later arrivals are
        /// ignored until it is cleared.
        /// </summary>
        public GameObject Toucher;
        public GameObject Ui_obj;
        /// <summary>
        /// Capture seconds remaining, reset to waitTime on entry; the bar shows timeCanGet /
        /// waitTime.
        /// </summary>
        public float timeCanGet;
        /// <summary>
        /// playerId of the capturing tank, or -1 when no capture runs; Update acts only while the
        /// toucher's id still matches it.
        /// </summary>
        private int curID = -1;
        public int waitTime=2;
        public GameObject polo;





        void OnEnable()
        {
            // A box re-enabled while a player is still recorded as its toucher drops that player's
            // tank back to level 0. Exceptions from ChangeTankLV are only logged, so the reset
            // below still runs.
            if (Toucher != null && Toucher.tag == "Player")
            {
                Player p = Toucher.GetComponent<Player>();
                try
                {
                    p.ChangeTankLV(0);
                }catch(System.Exception ex)
                {
                    Debug.Log(ex.ToString());
                }

            }

            Toucher = null;
            // Shows the map marker again; if there is no MapMarker, the exception is swallowed.
            try
            {
                GetComponent<MapMarker>().show();
            }
            catch {

            }

        }
        /// <summary>
        /// For plain boxes, shows only model_list[type], then colours and shows the marker to
        /// match; a type outside model_list leaves every model hidden. Capture boxes are left
        /// untouched.
        /// </summary>
        public void CheckType()
        {
            if (!isLVType)
            {
                for(int i=0;i<model_list.Length;i++)
                {
                    if (i == type)
                    {
                        model_list[type].SetActive(true);
                    }
                    else
                    {
                        model_list[i].SetActive(false);
                    }
                }
                GetComponent<MapMarker>().setColor(type);
                GetComponent<MapMarker>().show();
            }
        }
        void Start()
        {
            // Capture boxes always use marker colour 0; plain boxes get their colour in CheckType.
            if(isLVType)
            {
                GetComponent<MapMarker>().setColor(0);
            }


        }
        void Update()
        {
            // Runs only while a capture is in progress and a tank holds the box.
            if (isStartGet && Toucher!=null)
            {
                if (Toucher.tag == "Player")
                {
                    Player p = Toucher.GetComponent<Player>();
               
                if (p.playerId == curID)
                {
                    // A toucher that is deactivated mid-capture cancels the capture and frees the
                    // box.
                    if (!Toucher.gameObject.activeSelf)
                    {

                        Ui_obj.SetActive(false);
                        curID = -1;
                        isStartGet = false;
                        Toucher = null;
                        return;
                    }
                    // Every client runs this countdown locally; with waitTime 2, for example, the
                    // bar is full on entry and empty after two seconds of contact.
                    timeCanGet -= Time.deltaTime;
                    sendrate -= Time.deltaTime;
                    // Throttled refresh: redraw the bar on this client and ask all clients to
                    // redraw theirs.
                    if (sendrate <= 0.0f)
                    {
                        OnGetTimeChange(timeCanGet);
                        GameController.GetInstance().photonView.RPC("cmdchangetime", PhotonTargets.All);
                        sendrate = 0.1f;
                    }
                    if (timeCanGet <= 0.0f)
                    {
                        // Promotion happens only if haveStoneRobot is set or no tank is LV5Target
                        // yet.
                        if (GameController.GetInstance().haveStoneRobot || GameController.GetInstance().LV5Target == null)
                        {
                            // Only the owning client sends the RPC, so the promotion is broadcast
                            // once rather than by every client.
                            if (p.photonView.isMine)
                            {
                                p.photonView.RPC("ChangeisSuperRobo", PhotonTargets.All);
                            }
                            // Recorded on every client that reaches this point, so later captures
                            // fail the check above unless haveStoneRobot is set.
                            GameController.GetInstance().LV5Target = Toucher.gameObject;
                            if (explosionFX)
                            {
                                    PoolManager.Spawn(explosionFX, this.transform.position, this.transform.rotation);
                            }
                            if (explosionClip)
                            {
                                AudioManager.Play3D(explosionClip, this.transform.position);
                            }
                            isStartGet = false;
                        }
                    }
                }
                }
                else if(Toucher.tag=="AIPlayer")
                {
                    SmartBot bot = Toucher.GetComponent<SmartBot>();


                    if (bot.playerId == curID)
                    {
                        if (!bot.gameObject.activeSelf)
                        {

                            Ui_obj.SetActive(false);
                            curID = -1;
                            isStartGet = false;
                            Toucher = null;
                            return;
                        }
                        timeCanGet -= Time.deltaTime;
                        sendrate -= Time.deltaTime;
                        if (sendrate <= 0.0f)
                        {
                            OnGetTimeChange(timeCanGet);
                            GameController.GetInstance().photonView.RPC("cmdchangetime", PhotonTargets.All);
                            sendrate = 0.1f;
                        }
                        if (timeCanGet <= 0.0f)
                        {
                            if (GameController.GetInstance().haveStoneRobot || GameController.GetInstance().LV5Target == null)
                            {
                                // Only the master client sends a bot's promotion RPC, so it also
                                // goes out once.
                                if (PhotonNetwork.isMasterClient)
                                {
                                    bot.photonView.RPC("ChangeisSuperRobo", PhotonTargets.All);
                                }
                                if (explosionFX)
                                {
                                    PoolManager.Spawn(explosionFX, this.transform.position, this.transform.rotation);
                                }
                                if (explosionClip)
                                {
                                    AudioManager.Play3D(explosionClip, this.transform.position);
                                }
                                isStartGet = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cancels any capture and hides the box, its bar and its marker without destroying the
        /// object, so OnDestroy's slot cleanup does not run.
        /// </summary>
        public void DestroyMe()
        {
            curID = -1;
            isStartGet = false;
            Ui_obj.SetActive(false);
            this.gameObject.SetActive(false);
            GetComponent<MapMarker>().hide();
        }
        /// <summary>
        /// Redraws the bar from this client's own timeCanGet, because the RPC sent in Update
        /// carries no value.
        /// </summary>
        public void cmdchangetime()
        {
            OnGetTimeChange(timeCanGet);
        }
        /// <summary>
        /// value is a float, so dividing by the int waitTime gives a fractional result; 1.5 / 2,
        /// for example, fills the bar to 0.75.
        /// </summary>
        void OnGetTimeChange(float value)
        {
            slide.fillAmount = value / waitTime;
        }
        void OnDisable()
        {

        }

        /// <summary>
        /// Only plain boxes own a slot. It frees the slot, asks GifManager for a replacement while
        /// that component is active, then clears the type flag and sets the slot's type to -1, in
        /// that order.
        /// </summary>
        void OnDestroy()
        {
            if (isLVType == true)
                return;
            GifManager.instant.GifListinfo[index] = false;
            if (GifManager.instant.isActiveAndEnabled)
            {
                GifManager.instant.CreateGif(index);
            }
            GifManager.instant.CreatedGif[type] = false;
            GifManager.instant.Giftypeinfo[index] = -1;
        }
        void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.tag == "Player")
            {
                
                // The box is already claimed by another tank.
                if (Toucher != null)
                    return;
                Toucher = other.gameObject;
                Player player = Toucher.GetComponent<Player>();
                // A dead tank does not claim the box.
                if (player.currentHealth <= 0)//die, return
                {
                    Toucher = null;
                    return;
                }
                if (isLVType == true)
                {
                    curID = player.playerId;
                    Ui_obj.SetActive(true);
                    isStartGet = true;
                    // Starts the capture with a full timer; Update does the countdown.
                    timeCanGet = waitTime;
                }
                else
                {
                    GetComponent<MapMarker>().hide();
                    // Plain box: apply the upgrade at once, release the claim and destroy the box.
                    // OnDestroy then frees its slot and requests a replacement.
                    player.TakeGif((byte)type);
                    Toucher = null;
                    if (explosionFX)
                    {
                        PoolManager.Spawn(explosionFX, this.transform.position, this.transform.rotation);
                    }
                    if (explosionClip)
                    {
                        AudioManager.Play3D(explosionClip, this.transform.position);
                    }
                    GifManager.instant.GifListinfo[index] = false;
                    Destroy(this.gameObject);
                }
            }else if(other.gameObject.tag == "AIPlayer")
            {
                if (Toucher != null)
                    return;
                Toucher = other.gameObject;
                SmartBot bot = Toucher.GetComponent<SmartBot>();
                if (bot.health <= 0)//die, return
                {
                    Toucher = null;
                    return;
                }
                if (isLVType == true)
                {
                    curID = bot.playerId;
                    Ui_obj.SetActive(true);
                    isStartGet = true;
                    timeCanGet = waitTime;
                }
                else
                {
                    GetComponent<MapMarker>().hide();
                    bot.TakeGif((byte)type);
                    Toucher = null;
                    if (explosionFX)
                    {
                        PoolManager.Spawn(explosionFX, this.transform.position, this.transform.rotation);
                    }
                    if (explosionClip)
                    {
                        AudioManager.Play3D(explosionClip, this.transform.position);
                    }
                    Destroy(this.gameObject);
                }
            }
        }

        void OnTriggerExit(Collider obj)
        {
            // Plain boxes ignore colliders that are not tanks; capture boxes react to any collider
            // here.
            if(!isLVType)
            {
                if (obj.tag != "Player" && obj.tag!="AIPlayer")
                    return;
            }
            // Only the claiming tank's exit, or any exit while nothing is claimed, resets the
            // capture.
            if (Toucher != null && obj.gameObject!=Toucher)
                return;
            Toucher = null;
            curID = -1;
            isStartGet = false;
            Ui_obj.SetActive(false);
        }

        /// <summary>
        /// Only the master client asks GifManager for a new box at this slot, while every client
        /// hides this one.
        /// </summary>
        public void cmdReActiveGif()
        {
            if(PhotonNetwork.isMasterClient)
                GifManager.instant.CreateGif(index);
            this.gameObject.SetActive(false);

        }
        public void ClosePolo()
        {
            polo.gameObject.SetActive(false);
        }

    }
}
#pragma warning restore 618
