/*
 * Keeps one shared instance that switches which arena content object is visible, so exactly one
 * entry of shipsInArena stays active after SetArena.
 */
using UnityEngine;

public class ContentArenaGroup : MonoBehaviour
{
    public Transform[] shipsInArena;
    public static ContentArenaGroup instant;

    // Use this for initialization
    private void Awake()
    {
        // The first instance to wake becomes the shared one, and later copies destroy themselves.
        if (instant == null)
        {
            instant = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    public void SetArena(int arenaID)
    {
        foreach(Transform child in shipsInArena)
        {
            child.gameObject.SetActive(false);
        }
        // arenaID must be a valid index into shipsInArena.
        shipsInArena[arenaID].gameObject.SetActive(true);
    }
}
