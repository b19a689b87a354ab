/*
 * Shows one of the tankChange objects at a time and rotates through them on a timer, restarting
 * from the first whenever the component is enabled. Two coroutines hand control back and forth:
 * ChangeTanks steps forward and BackToFirstTank wraps round.
 */
using System.Collections;
using UnityEngine;

public class ChangeTankHome : MonoBehaviour
{
    public GameObject[] tankChange;
    public float time = 15;


    // Use this for initialization
    void Start()
    {
        OnEnable();
    }

    public void ChangeTank(int lv)
    {
        foreach (GameObject a in tankChange)
        {
            a.SetActive(false);
        }

        tankChange[lv].SetActive(true);
    }

    private void OnEnable()
    {
        foreach (GameObject a in tankChange)
        {
            a.SetActive(false);
        }

        tankChange[0].SetActive(true);
        StartCoroutine(ChangeTanks());
    }

    IEnumerator ChangeTanks()
    {
        // With three tanks and time 15, index 1 appears at 15 s, index 2 at 30 s, and
        // BackToFirstTank restores index 0 at 45 s.
        for (int i = 0; i < tankChange.Length - 1; i++)
        {
            yield return new WaitForSeconds(time);
            tankChange[i].gameObject.SetActive(false);
            tankChange[i + 1].gameObject.SetActive(true);
        }

        StartCoroutine(BackToFirstTank());
    }

    IEnumerator BackToFirstTank()
    {
        yield return new WaitForSeconds(time);
        tankChange[tankChange.Length - 1].gameObject.SetActive(false);
        tankChange[0].gameObject.SetActive(true);
        StartCoroutine(ChangeTanks());
    }
}
