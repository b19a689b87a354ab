/*
 * Handles drops onto a skill-slot area, saving the chosen skills in the PlayerPrefs keys sk1, sk2
 * and sk3. If MainMenu reports the dragged ID as already in use, the drop clears the slot that
 * holds it. Otherwise the drop writes the ID into a free slot. ID 0 is handled apart from the
 * others and is always stored in sk3 as -1. Other IDs fill the first absent key, checked in the
 * order sk1, sk2, sk3.
 */
using UnityEngine;
using UnityEngine.EventSystems;
namespace TankIO
{
    public class dropItem : MonoBehaviour, IDropHandler
	{

        // Use this for initialization
        void Start()
        {

        }
        public void OnPointerEnter(PointerEventData eventData)
        {
            Debug.Log("Mouse enter");
        }
        public void OnDrop(PointerEventData eventData)
        {
            Debug.Log("you are drop:" + Draggable.curDragID);
            // An in-use skill dropped here is removed by deleting the key of the slot whose
            // MainMenu value equals the dragged ID.
            if (MainMenu.instand.isUsing(Draggable.curDragID))
            {
                if (MainMenu.skill1 == Draggable.curDragID)
                {
                    PlayerPrefs.DeleteKey("sk1");

                }
                else if (MainMenu.skill2 == Draggable.curDragID)
                {
                    PlayerPrefs.DeleteKey("sk2");
                }
                else if (MainMenu.skill3 == Draggable.curDragID)
                {
                    PlayerPrefs.DeleteKey("sk3");
                }
                else if (MainMenu.skill3 == -1 && Draggable.curDragID == 0)
                {
                    PlayerPrefs.DeleteKey("sk3");
                }
            }
            else
            {
                if (PlayerPrefs.HasKey("sk3") && PlayerPrefs.HasKey("sk2") && PlayerPrefs.HasKey("sk1"))
                {
                    Debug.Log("Maximum for using");
                    return;
                }
                // Because the full-slots check above has already returned when all three keys
                // exist, at least one of sk2 or sk1 is free when sk3 is occupied. For example,
                // with sk3 = 4 and sk2 absent, dropping ID 0 moves 4 into sk2 and sets sk3 to -1.
                if (Draggable.curDragID == 0)
                {
                    if (PlayerPrefs.HasKey("sk3"))
                    {
                        if (!PlayerPrefs.HasKey("sk2"))
                        {
                            PlayerPrefs.SetInt("sk2", PlayerPrefs.GetInt("sk3"));
                            Debug.Log("Set skill:" + PlayerPrefs.GetInt("sk3"));

                        }
                        else if (!PlayerPrefs.HasKey("sk1"))
                        {
                            PlayerPrefs.SetInt("sk1", PlayerPrefs.GetInt("sk3"));
                        }
                        PlayerPrefs.SetInt("sk3", -1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("sk3", -1);
                    }

                }
                else if (PlayerPrefs.HasKey("sk1"))
                {

                    if (PlayerPrefs.HasKey("sk2"))
                    {
                        if (PlayerPrefs.HasKey("sk3"))
                        {
                            return;
                        }
                        else
                        {
                            PlayerPrefs.SetInt("sk3", Draggable.curDragID);

                        }
                    }
                    else
                    {
                        PlayerPrefs.SetInt("sk2", Draggable.curDragID);
                    }
                }
                else
                {
                    PlayerPrefs.SetInt("sk1", Draggable.curDragID);
                }

            }


            }
        // Update is called once per frame
        void Update()
        {

        }
        }
}
