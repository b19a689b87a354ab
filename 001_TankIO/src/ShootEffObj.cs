/*
 * Hides every assigned effect object whenever this component is enabled; SetACtive shows or hides
 * them together and skips null slots.
 */
using UnityEngine;

public class ShootEffObj : MonoBehaviour {
    public GameObject[] eff_obj;
    void Start () {
	
	}
    void OnEnable()
    {
        SetACtive(false);
    }

    public void SetACtive(bool value)
    {
        foreach (var item in eff_obj)
        {
            if (item != null)
            {
                item.SetActive(value);
            }
        }
    }
	// Update is called once per frame
	void Update () {
	
	}
}
