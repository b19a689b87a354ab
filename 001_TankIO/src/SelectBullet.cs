/*
 * Fills the attached Dropdown with one option per bullet object, labelled by its GameObject name.
 * Awake caches the Dropdown so Start can use it, and AddOptions appends, so any preset options
 * come before these.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SelectBullet : MonoBehaviour
{

    Dropdown dropDown;
    public GameObject[] bullets;

    void Awake()
    {
        dropDown = GetComponent<Dropdown>();
    }

    // Use this for initialization
    void Start()
    {
        List<Dropdown.OptionData> options = new List<Dropdown.OptionData>();
        foreach (GameObject bullet in bullets)
        {
            Dropdown.OptionData option = new Dropdown.OptionData();

            option.text = bullet.name;
            options.Add(option);
        }
        dropDown.AddOptions(options);

    }

    // Update is called once per frame
    void Update()
    {

    }
}
