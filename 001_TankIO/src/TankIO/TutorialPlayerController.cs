/*
 * Drives the player tank in the tutorial: joystick drag events move and turn the hull, touch
 * releases aim the turret and fire, and a per-frame timer refills an eight-round magazine.
 * Experience gained through the EXP property levels the tank up, and each level swaps the active
 * model and picks the turret, muzzle and bullet used from parallel arrays indexed by my_LV.
 * Health, ammo, skill and level changes are pushed to the TutorialGameManager singleton, which
 * also triggers respawns and runs the robot pickup. UpToLV5 and IEUpToLV1 form a timed sequence
 * that holds the tank at its top level for thirty seconds and then drops it back to level zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TankIO
{
    public class TutorialPlayerController : MonoBehaviour
    {
        public Rigidbody rb;
        public FollowTarget camFollow;
        /// <summary>
        /// turret, bullets, shotPos and renderers are all indexed by my_LV, so each needs entries
        /// for indices 0 to 4.
        /// </summary>
        public Transform[] turret;
        public GameObject[] bullets;
        public Transform[] shotPos;
        public GameObject[] renderers;
        public GameObject lvUpEff;
        public bool isMove = false;
        public bool isShoot = false;
        /// <summary>
        /// Set when a drag ends so that the next Shoot call only clears it and fires nothing.
        /// </summary>
        public bool isPressBtn = false;
        public bool isUseSkill = false;
        public int IDSkill;
        public float moveSpeed = 4f;
        public GameObject superBullet;
        public UnityEngine.UI.Text textHealth;
        public UnityEngine.UI.Slider sliderHealth;
        public GameObject shield_eff;
        private int maxHealth = 100;
        public int health = 0;
        private int exp = 0;
        public Transform hand;
        /// <summary>
        /// Experience needed to leave each level; only indices 0 to 2 are read, because levelling
        /// by experience stops at level 3.
        /// </summary>
        public static int[] EXPForLV = { 120, 170, 220, 270, 320 };
        private static int[] healthForLV = { 100, 100, 150, 200, 600 };
        public static int[] damageForLV = { 20, 20, 20, 30, 60 };
        /// <summary>
        /// Seconds to refill one round at each level, also used as the divisor for the reload clock
        /// fill.
        /// </summary>
        public static float[] reloadBulletForLV = { 1.5f, 1.5f, 1.5f,1f,0.5f};

        private int damage = 20;
        private float reloadBullet = 3f;
        /// <summary>
        /// Magazine size is 8: Update refills up to it and Shoot needs at least one round.
        /// </summary>
        private int currentBulletCount = 8;
        /// <summary>
        /// Starts at 3 seconds whatever the level, so the first refill after spawning takes 3
        /// seconds; later refills use reloadBulletForLV.
        /// </summary>
        private float timeReload = 3f;
        public int EXP
        {
            get
            {
                return exp;
            }
            set
            {
                // Every assignment, including resets to 0, runs the level check and reports to the
                // manager.
                exp = value;
                OnChangeEXP();
            }
        }
        private int my_LV = 0;
        private void OnChangeEXP()
        {
            // Levels 3 and above never level up from experience; level 4 is reached only through
            // UpToLV5.
            if (my_LV < 3)
            {
                // At most one level is gained per assignment: with exp 130 at level 0, 130 >= 120
                // leaves exp at 10 and the tank at level 1 with healthForLV[1] = 100 max health.
                if (exp >= EXPForLV[my_LV])
                {
                    int previousLevel = my_LV;
                    // Lên hạng
                    exp -= EXPForLV[my_LV];
                    my_LV++;
                    maxHealth = healthForLV[my_LV];
                    // Hồi máu
                    health = maxHealth;
                    // Levelling up fully heals the tank to the new maximum.
                    OnHealthChange(health);
                    if (previousLevel != my_LV)
                    {
                        foreach (GameObject obj in renderers)
                        {
                            obj.SetActive(false);
                        }
                        StartCoroutine(IELevelUp(0.6f));
                        // Only the model for the new level stays visible.
                        renderers[my_LV].SetActive(true);
                    }
                }

                // show skill UI
                TutorialGameManager.Instance.OnChangeEXP(exp, my_LV);
            }
        }

        private void OnEnable()
        {
            if (TutorialGameManager.Instance.haveBossTransform)
            {
                hand.gameObject.SetActive(true);
            }
        }

        private void Start()
        {
            // Movement and firing are driven by the manager's input events rather than polled
            // here.
            TutorialGameManager.Instance.controls.onDrag += Move;
            TutorialGameManager.Instance.controls.onDragEnd += MoveEnd;
            TutorialGameManager.Instance.controls.Shoot += Shoot;
            health = maxHealth;
        }

        private void MoveEnd()
        {
            isPressBtn = true;
            // Clearing both velocities stops the tank at once when the joystick is released.
            rb.velocity = Vector3.zero;
            rb.angularVelocity = Vector3.zero;
        }

        private void Update()
        {
            // With several touches, only the release of the second touch aims and fires.
            if (Input.touchCount > 1)
            {
                if (Input.GetTouch(1).phase == TouchPhase.Ended)
                {
                    CheckTurretLook(Input.GetTouch(1).position);
                    Shoot();
                } 
            }
            else
            if (Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    CheckTurretLook(Input.GetTouch(0).position);
                    Shoot();
                }
            }

            // Reload runs only while the magazine is below 8; each time timeReload reaches zero it
            // resets to the current level's reload time and one round is added.
            if(currentBulletCount < 8)
            {
                timeReload -= Time.deltaTime;
                if (timeReload <= 0f)
                {
                    timeReload = reloadBulletForLV[my_LV];
                    currentBulletCount +=1;
                    TutorialGameManager.Instance.EnableBulletPos(currentBulletCount);
                }
                else
                {
                    // Between refills the clock UI slides towards the icon of the next empty slot.
                    TutorialGameManager.Instance.Clock.transform.parent.gameObject.transform.position = Vector3.Lerp(TutorialGameManager.Instance.Clock.transform.parent.gameObject.transform.position, TutorialGameManager.Instance.bulletImgArray[currentBulletCount].transform.position, 5f *Time.deltaTime);
                }
                // At level 3 with 1 second reload and 0.25 seconds left, the fill is 1 - 0.25 / 1
                // = 0.75.
                TutorialGameManager.Instance.Clock.fillAmount = 1 - timeReload / reloadBulletForLV[my_LV];
            }
        }
        private void Move(Vector2 direction = default(Vector2))
        {
            if (isMove)
            {               
                if (direction != Vector2.zero)
                {
                    // The joystick's x and y map to world x and z, so the hull faces the drag
                    // direction.
                    transform.rotation = Quaternion.LookRotation(new Vector3(direction.x, 0f, direction.y));
                }

                Vector3 newVelocity;
                Vector3 forward = transform.TransformDirection(Vector3.forward);
                RaycastHit hit;
                // A one-unit ray ahead stops the tank at anything in front unless the hit object
                // is on layer 20 or 21, which the tank may move through.
                if (Physics.Raycast(transform.position, forward, out hit, 1f))
                {
                    if (hit.collider.gameObject.layer != 20 && hit.collider.gameObject.layer != 21)
                    {
                        newVelocity = new Vector3(0, 0, 0);
                    }
                    else
                    {
                        // Displacement is scaled by deltaTime, so it is per-frame motion applied
                        // with MovePosition.
                        newVelocity = transform.forward * moveSpeed * Time.deltaTime;
                    }
                }
                else
                {
                    newVelocity = transform.forward * moveSpeed * Time.deltaTime;
                }
                rb.MovePosition(rb.position + newVelocity);
            }
        }
        public void TakeDamage(TutorialBulletController bullet)
        {
            // The hit effect plays even when damage is then ignored.
            TutorialGameManager.Instance.TakeDamageEff();
            if (shield_eff.activeSelf)
            {
                return;
            }
            // At level 4 the tank takes no damage.
            if (my_LV == 4)
            {
                return;
            }
            health -= bullet.damage;
            OnHealthChange(health);
            if (health < 1)
            {
                // On death the camera follows the shooter before the manager respawns the player
                // and this object is deactivated.
                camFollow.target = bullet.owner.transform;
                TutorialGameManager.Instance.RespawnPlayer();
                gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Mask for the aiming raycast, limiting which layers the touch ray can hit.
        /// </summary>
        private int layerMask = 106496;
        private void CheckTurretLook(Vector3 posInput)
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(posInput);
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask))
            {
                // Hitting ground aims the turret at that world point; hitting anything else aims
                // along the touch offset from screen centre. A ray that hits nothing leaves the
                // turret unchanged.
                if (hit.collider.gameObject.tag == "ground")
                {
                    RotateLookAt(new Vector3(hit.point.x, 0, hit.point.z));
                }
                else
                {
                    Vector2 Dir = new Vector2((posInput.x - Screen.width / 2), (posInput.y - Screen.height / 2));
                    TurretRotation(Dir);
                }
            }
        }

        void RotateLookAt(Vector3 pos)
        {
            turret[my_LV].LookAt(pos);
            // Only yaw is kept, so the turret stays level when the target point is lower or
            // higher.
            turret[my_LV].eulerAngles = new Vector3(0f, turret[my_LV].eulerAngles.y, 0f);
        }

        void TurretRotation(Vector2 Dir)
        {
            RotateTurret(Dir);
        }

        private void RotateTurret(Vector2 direction = default(Vector2))
        {
            if (direction == Vector2.zero)
            {
                return;
            }

            // Yaw is truncated to whole degrees; direction (1, 0) maps to world +x and gives 90.
            int value = (int)Quaternion.LookRotation(new Vector3(direction.x, 0f, direction.y)).eulerAngles.y;

            OnTurretRotation(value);
        }

        private void OnTurretRotation(int value)
        {
            // Levels above 4 fall back to the last turret.
            if (my_LV > 4)
            {
                turret[4].rotation = Quaternion.Euler(0, value, 0);
            }
            else
            {
                turret[my_LV].rotation = Quaternion.Euler(0, value, 0);
            }
        }

        public void UseSkill(int idSkill)
        {
            // Skill 0 (shield) acts at once; skills 1 and 3 are only armed and fire on the next
            // Shoot. Other IDs are ignored.
            if (idSkill == 0)
            {
                StartCoroutine(activeShield(10f));
            }
            else if (idSkill == 1)
            {
                isUseSkill = true;
                IDSkill = idSkill;
            }
            else if (idSkill == 3)
            {
                isUseSkill = true;
                IDSkill = idSkill;
            }
        }

        IEnumerator activeShield(float time)
        {
            shield_eff.SetActive(true);
            yield return new WaitForSeconds(time);
            shield_eff.SetActive(false);
            // The shield skill becomes available again only after the shield ends.
            TutorialGameManager.Instance.ReactiveSkill(0);
        }
        private void ShootSkill(int idSkill)
        {
            if(idSkill == 3)
            {
                // Multiplying by 10 and casting to short truncates the muzzle's x and z toward
                // zero at one decimal, e.g. 3.47 becomes 34 and then 3.4; the spawn point lies 60%
                // of the way from the child muzzle to that point.
                short shootX = (short)(shotPos[my_LV].position.x * 10);
                short shootZ = (short)(shotPos[my_LV].position.z * 10);
                Vector3 posShoot = Vector3.Lerp(shotPos[my_LV].GetChild(1).transform.position, new Vector3((shootX / 10f), shotPos[my_LV].position.y, (shootZ / 10f)), 0.6f);
                TutorialBulletController bullet = Instantiate(superBullet, posShoot, turret[my_LV].rotation).GetComponent<TutorialBulletController>();
                // The skill-3 shell always deals 150, whatever the level's damage.
                bullet.damage = 150;
                bullet.owner = this.gameObject;
            }
            else if(idSkill == 1)
            {
                StartCoroutine(chipleShoot(0.2f));
                
            }
            // Skill shots do not use magazine rounds.
            TutorialGameManager.Instance.ReactiveSkill(idSkill);
        }
        IEnumerator chipleShoot(float delayTime)
        {
            yield return new WaitForSeconds(delayTime);
            // Each volley reads the turret rotation when it fires, so turning between the two
            // volleys changes their aim.
            CmdShoot3(turret[my_LV].rotation);
            yield return new WaitForSeconds(delayTime);
            CmdShoot3(turret[my_LV].rotation);
        }

        private void CmdShoot3(Quaternion rota)
        {
            short shootX = (short)(shotPos[my_LV].position.x * 10);
            short shootZ = (short)(shotPos[my_LV].position.z * 10);
            Vector3 posShoot = Vector3.Lerp(shotPos[my_LV].GetChild(0).transform.position, new Vector3((shootX / 10f), shotPos[my_LV].position.y, (shootZ / 10f)), 0.6f);
            Vector3 posShoot2 = Vector3.Lerp(shotPos[my_LV].GetChild(1).transform.position, new Vector3((shootX / 10f), shotPos[my_LV].position.y, (shootZ / 10f)), 0.6f);
            Vector3 posShoot3 = Vector3.Lerp(shotPos[my_LV].GetChild(2).transform.position, new Vector3((shootX / 10f), shotPos[my_LV].position.y, (shootZ / 10f)), 0.6f);

            // The three bullets spread 8 degrees either side of the turret's yaw, one from each of
            // the first three muzzle children.
            TutorialBulletController bullet = Instantiate(bullets[my_LV], posShoot, Quaternion.Euler(0, rota.eulerAngles.y + 8f, 0)).GetComponent<TutorialBulletController>();
            bullet.owner = this.gameObject;
            bullet.damage = damageForLV[my_LV];

            bullet = Instantiate(bullets[my_LV], posShoot2, Quaternion.Euler(0, rota.eulerAngles.y, 0)).GetComponent<TutorialBulletController>();
            bullet.owner = this.gameObject;
            bullet.damage = damageForLV[my_LV];

            bullet = Instantiate(bullets[my_LV], posShoot3, Quaternion.Euler(0, rota.eulerAngles.y - 8f, 0)).GetComponent<TutorialBulletController>();
            bullet.owner = this.gameObject;
            bullet.damage = damageForLV[my_LV];
            
        }
        private void Shoot()
        {
            // A pending press flag takes priority over both skills and normal fire.
            if (isPressBtn)
            {
                isPressBtn = false;
                return;
            }
            if (isUseSkill)
            {
                isUseSkill = false;
                // Firing an armed skill hides the skill button's highlight and selection effect.
                TutorialGameManager.Instance.btnSkill.transform.GetChild(0).gameObject.SetActive(false);
                TutorialGameManager.Instance.select_Eff_obj.SetActive(false);
                ShootSkill(IDSkill);
                return;
            }
            if (isShoot && currentBulletCount > 0)
            {
                // Level 0 fires one bullet from muzzle child 1; higher levels fire two, from
                // children 3 and 4.
                if (my_LV == 0)
                {
                    short shootX = (short)(shotPos[my_LV].position.x * 10);
                    short shootZ = (short)(shotPos[my_LV].position.z * 10);
                    Vector3 posShoot = Vector3.Lerp(shotPos[my_LV].GetChild(1).transform.position, new Vector3((shootX / 10f), shotPos[my_LV].position.y, (shootZ / 10f)),0.6f);
                    TutorialBulletController bullet = Instantiate(bullets[my_LV], posShoot, turret[my_LV].rotation).GetComponent<TutorialBulletController>();
                    bullet.owner = this.gameObject;
                    bullet.damage = damageForLV[my_LV];
                }
                else
                {
                    short shootX = (short)(shotPos[my_LV].position.x * 10);
                    short shootZ = (short)(shotPos[my_LV].position.z * 10);
                    Vector3 posShoot2 = Vector3.Lerp(shotPos[my_LV].GetChild(3).transform.position, new Vector3((shootX / 10f), shotPos[my_LV].position.y, (shootZ / 10f)), 0.6f);
                    Vector3 posShoot3 = Vector3.Lerp(shotPos[my_LV].GetChild(4).transform.position, new Vector3((shootX / 10f), shotPos[my_LV].position.y, (shootZ / 10f)), 0.6f);

                    TutorialBulletController bullet = Instantiate(bullets[my_LV], posShoot2, turret[my_LV].rotation).GetComponent<TutorialBulletController>();
                    bullet.owner = this.gameObject;
                    bullet.damage = damageForLV[my_LV];

                    bullet = Instantiate(bullets[my_LV], posShoot3, turret[my_LV].rotation).GetComponent<TutorialBulletController>();
                    bullet.owner = this.gameObject;
                    bullet.damage = damageForLV[my_LV];
                }
               
                // One round is spent per shot, whether one or two bullets were spawned.
                currentBulletCount--;
                TutorialGameManager.Instance.OnChangeBullet(currentBulletCount);
            }
        }

        public void ResetPostion()
        {
            camFollow.target = transform;
            maxHealth = 100;
            health = maxHealth;
            // my_LV still holds the old level here, so the manager is told the old level; the
            // second EXP = 0 below reports level 0.
            EXP = 0;
            OnHealthChange(health);
            currentBulletCount = 8;
            TutorialGameManager.Instance.ResetBulet();
            my_LV = 0;
            foreach (GameObject obj in renderers)
            {
                obj.SetActive(false);
            }
            renderers[my_LV].SetActive(true);
            EXP = 0;
            maxHealth = 100;
            health = maxHealth;
            OnHealthChange(health);
            gameObject.SetActive(true);
            // Random.Range with integer bounds excludes the upper bound, so any respawn point can
            // be chosen.
            transform.position = TutorialGameManager.Instance.respawnPlayer[UnityEngine.Random.Range(0, TutorialGameManager.Instance.respawnPlayer.Length)].position;
        }

        public void UpToLV5()
        {
            hand.gameObject.SetActive(false);
            TutorialGameManager.Instance.haveBossTransform = false;
            // Level 4 is shown to the player as level 5.
            my_LV = 4;
            foreach (GameObject obj in renderers)
            {
                obj.SetActive(false);
            }
            renderers[my_LV].SetActive(true);
            TutorialGameManager.Instance.OnChangeEXP(exp, 4);
            // Each coroutine started here stops if this object is deactivated.
            StartCoroutine(IELevelUp(0.6f));

            StartCoroutine(IEUpToLV1());
        }

        public void UpToLV1()
        {
            TutorialGameManager.Instance.NotifyLastMatch2();

            my_LV = 0;
            foreach (GameObject obj in renderers)
            {
                obj.SetActive(false);
            }
            renderers[my_LV].SetActive(true);
            EXP = 0;
            // After the top-level phase the tank returns to level 0 with 200 max health instead of
            // 100.
            maxHealth = 200;
            health = maxHealth;
            OnHealthChange(health);
        }

        IEnumerator IEUpToLV1()
        {
            TutorialGameManager.Instance.notifyObjectRobot.transform.parent.gameObject.SetActive(false);
            TutorialGameManager.Instance.notifyObjectRobotCountTime.SetActive(false);
            // The top level lasts 10 seconds plus a 20-second stone countdown before the robot
            // reappears and the tank is reset by UpToLV1.
            yield return new WaitForSeconds(10f);
            TutorialGameManager.Instance.InitStoneCountTime(20f);
            yield return new WaitForSeconds(20f);
            TutorialGameManager.Instance.tutorialRobotOfMatch.gameObject.SetActive(true);
            TutorialGameManager.Instance.tutorialRobotOfMatch.transform.parent.GetChild(2).GetChild(0).gameObject.SetActive(true);
            TutorialGameManager.Instance.tutorialRobotOfMatch.imgRound.fillAmount = 0;
            TutorialGameManager.Instance.haveBossTransform = true;
            hand.gameObject.SetActive(true);
            UpToLV1();
        }

        IEnumerator IELevelUp(float timer)
        {
            lvUpEff.SetActive(true);
            yield return new WaitForSeconds(timer);
            lvUpEff.SetActive(false);
        }

        void OnHealthChange(int value)
        {
            textHealth.text = value.ToString();
            // maxValue is set before value so a raised maximum does not clamp the new health.
            sliderHealth.maxValue = maxHealth;
            sliderHealth.value = value;
        }
    }

   
}
