using UnityEngine;

public class InterAds : MonoBehaviour
{
    bool isshow;
    void Start()
    {

    }

    void OnEnable()
    {

    }
    void OnDisable()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
}
