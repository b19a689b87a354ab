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
        GameObject rp1 = Instantiate(ClickEff);
        rp1.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        rp1.transform.position = transform.position;

        rp1.GetComponent<ParticleSystem>().Play();
        if (size > 0)
        {
            rp1.GetComponent<ParticleSystem>().startSize = size;
        }

        if (speed > 0)
        {
            rp1.GetComponent<ParticleSystem>().startSpeed = speed;
        }

        Destroy(rp1, ClickEff.GetComponent<ParticleSystem>().duration);
    }
}
