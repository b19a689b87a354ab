using UnityEngine;
using UnityEngine.EventSystems;

namespace TankIO
{
    /// <summary>
    /// A skill icon the player drags onto the loadout (dropItem): curDragID is the skill being
    /// dragged, for the drop side to read. While it is dragged the slots let the pointer through;
    /// once it is released the loadout is read again.
    /// </summary>
    public class Draggable : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public static int curDragID;

        // The skill this icon stands for.
        public int skillID;

        public void OnBeginDrag(PointerEventData eventData)
        {
            curDragID = skillID;
            MainMenu.instand.DisableForDrag(false);
        }

        // Needed for the event system to drag this icon at all, and so to send OnDrop to the drop
        // side when it is released.
        public void OnDrag(PointerEventData eventData)
        {
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            MainMenu.instand.DisableForDrag(true);
            MainMenu.instand.UpdateCheckSkill();
        }
    }
}
