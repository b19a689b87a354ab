/*
 * Shows or hides the four children of topIcon to match the current menu screen. Each public method
 * applies one screen's fixed pattern, and MainMenu restores everything, including the part Achive
 * hides.
 */
using UnityEngine;

public class SetupTopItem : MonoBehaviour
{

    public GameObject topIcon; 

    // Use this for initialization
    void Start()
    {
        topIcon.transform.GetChild(0).gameObject.SetActive(true);
        topIcon.transform.GetChild(1).gameObject.SetActive(true);
        topIcon.transform.GetChild(2).gameObject.SetActive(true);
        topIcon.transform.GetChild(3).gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OpenShop()
    {
        // The shop screen shows only children 1 and 2 of the four.
        topIcon.transform.GetChild(0).gameObject.SetActive(false);
        topIcon.transform.GetChild(1).gameObject.SetActive(true);
        topIcon.transform.GetChild(2).gameObject.SetActive(true);
        topIcon.transform.GetChild(3).gameObject.SetActive(false);
    }

    public void LeaderBoar()
    {
        topIcon.transform.GetChild(0).gameObject.SetActive(false);
        topIcon.transform.GetChild(1).gameObject.SetActive(false);
        topIcon.transform.GetChild(2).gameObject.SetActive(false);
        topIcon.transform.GetChild(3).gameObject.SetActive(false);
    }

    public void Achive()
    {
        // Only the third child of child 0 is hidden; child 0 itself keeps whatever state the
        // previous screen left it in.
        topIcon.transform.GetChild(0).transform.GetChild(2).gameObject.SetActive(false);
        topIcon.transform.GetChild(1).gameObject.SetActive(true);
        topIcon.transform.GetChild(2).gameObject.SetActive(true);
        topIcon.transform.GetChild(3).gameObject.SetActive(false);
    }

    public void Setting()
    {
        // Same pattern as LeaderBoar: all four icons are hidden.
        topIcon.transform.GetChild(0).gameObject.SetActive(false);
        topIcon.transform.GetChild(1).gameObject.SetActive(false);
        topIcon.transform.GetChild(2).gameObject.SetActive(false);
        topIcon.transform.GetChild(3).gameObject.SetActive(false);
    }

    public void MainMenu()
    {
        // The grandchild is re-enabled first because Achive hides it and no other method here
        // shows it again.
        topIcon.transform.GetChild(0).transform.GetChild(2).gameObject.SetActive(true);
        topIcon.transform.GetChild(0).gameObject.SetActive(true);
        topIcon.transform.GetChild(1).gameObject.SetActive(true);
        topIcon.transform.GetChild(2).gameObject.SetActive(true);
        topIcon.transform.GetChild(3).gameObject.SetActive(true);
    }
}
