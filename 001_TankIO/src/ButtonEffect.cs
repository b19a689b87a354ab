/*
 * Spawns a copy of the ClickEff particle prefab at this object's position when CallClickEff is
 * called, optionally overrides its start size and speed, and destroys the copy after the prefab's
 * duration.
 */
using UnityEngine;

public class ButtonEffect : MonoBehaviour
{
    public GameObject ClickEff;
    public int size;
    public int speed;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void CallClickEff()
    {
        GameObject effect = Instantiate(ClickEff);
        effect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        effect.transform.position = transform.position;

        effect.GetComponent<ParticleSystem>().Play();
        // Zero or negative size and speed leave the prefab's own values in place.
        if (size > 0)
        {
            effect.GetComponent<ParticleSystem>().startSize = size;
        }

        if (speed > 0)
        {
            effect.GetComponent<ParticleSystem>().startSpeed = speed;
        }

        Destroy(effect, ClickEff.GetComponent<ParticleSystem>().duration);
    }
}
