/*
 * Frozen bomb projectile. OnCreate resets the bomb and scales its area by skill level, and Update
 * moves it along a gravity arc each frame. Once it drops below height 0.5 it shows the explosion
 * and frozen effects, enables the mesh collider and asks PoolManager to despawn it after 4 s.
 * SetTrigger, given a touched collider, freezes a player, a bot or the frog, and skips the player
 * or bot whose id matches owerID.
 */
using UnityEngine;
using TankIO;
using UnityEngine.AI;

public class FrozenBomb : MonoBehaviour
{
    public GameObject effExposion;
    public MeshCollider colliderMesh;
    public Transform frozenEff;
    public Transform frozenSnow;
    private static Vector3 basicScale = new Vector3(1f,1f,1f);
    private static float[] ExpEffArr = new float[] { 0.65f, 0.68f, 0.71f, 0.75f, 0.78f, 0.81f, 0.86f, 0.89f, 0.95f, 1.02f };
    private float expSize = 0.8f;
    public float m_Gravity = -9.81f;
    public Vector3 m_CurrentVelocity = new Vector3(1f, 0f, 0f);
    public int owerID;

    public void OnCreate(byte lv)
    {
        // Level 0 is treated as level 1, so ExpEffArr[lv-1] stays in range; its 10 entries cover
        // levels 1 to 10.
        if (lv == 0)
        {
            lv = 1;
        }
        frozenSnow.gameObject.SetActive(true);

        Vector3 toSize = basicScale;
        expSize = ExpEffArr[lv-1];
        effExposion.SetActive(false);
        // Growth is measured against the level-1 radius of skill entry 5. With radius 2 at level 1
        // and 3 at this level, the gain is 0.5, so the x and z scale becomes 1.5 while y stays 1.
        float radiusGain = (GameSparksManager.Instance.configGame.skillInfomations[5].skillRadius[lv] - GameSparksManager.Instance.configGame.skillInfomations[5].skillRadius[1]) / GameSparksManager.Instance.configGame.skillInfomations[5].skillRadius[1];
        toSize.x = basicScale.x + basicScale.x * radiusGain;
        toSize.z = basicScale.z + basicScale.z * radiusGain;
        toSize.y = 1f;
        transform.localScale = toSize;
        // The collider stays off in flight, so nothing is frozen before the bomb lands.
        colliderMesh.enabled = false;

        this.enabled = true;
    }

    public void SetTrigger(Collider col)
    {
        if (col.tag == "Player")
        {
            Player player = col.gameObject.GetComponent<Player>();
            Debug.Log("Touch player" + player.myName);
            if (owerID == player.playerId)
                return;
            // Only the client that owns this player applies the freeze.
            if (player.photonView.isMine)
            {
                player.TakeFrozen(this);
            }
        }
        else if (col.tag == "AIPlayer")
        {
            Debug.Log("Bot slow");
            SmartBot bot = col.gameObject.GetComponent<SmartBot>();
            if (owerID == bot.playerId)
                return;
            GameController.GetInstance().FrozenPlayer(bot);
        }
        else if (col.tag == "frog")
        {
            FrogControl frog = col.gameObject.GetComponent<FrogControl>();
            if (frog)
            {
                frog.TakeFrozenBomb();
            }
        }
    }
    void OnDespawn()
    {
        this.enabled = false;
        frozenEff.gameObject.SetActive(false);
        this.transform.position = new Vector3(0, 3f, 0);
    }
    void Update()
    {
       
        Vector3 position = transform.position;

        ProjectileHelper.UpdateProjectile(ref position, ref m_CurrentVelocity, m_Gravity, Time.deltaTime);
        if (position.y < 0.5f)
        {
            effExposion.SetActive(true);
            ParticleSystem particleEx = effExposion.GetComponent<ParticleSystem>();
            frozenEff.gameObject.SetActive(true);
            particleEx.startSize = expSize;
            PoolManager.Despawn(this.gameObject, 4f);
            frozenSnow.gameObject.SetActive(false);
            colliderMesh.enabled = true;

        }
        else
        {
            transform.position = position;
        }

    }

}
