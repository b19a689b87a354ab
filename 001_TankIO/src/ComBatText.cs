using UnityEngine;
using UnityEngine.UI;

public class ComBatText : MonoBehaviour
{
    float speed;
    Vector3 direction;
    float fadeTime;



    // Use this for initialization
    void Start()
    {

    }

    public void Initialize(float speed, Vector3 direction)
    {
        this.speed = speed;
        this.direction = direction;
    }

    // Update is called once per frame
    void Update()
    {
        float moveSpeed = speed * Time.deltaTime;

        transform.Translate(direction * moveSpeed);
    }
}
