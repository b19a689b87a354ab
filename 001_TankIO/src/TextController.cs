/*
 * Spawns floating text on a canvas. It can place text at a given point, or at the UI element
 * currently selected, with two fixed English messages swapped for localized ones first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class TextController : MonoBehaviour {
    private static TextController instance;

    public static TextController Instance
    {
        get
        {
             

            // The cache is cleared on every access, so each call searches the scene again and
            // returns null if there is no TextController.
            instance = null;

            if (!instance)
            {

                instance = FindObjectOfType(typeof (TextController)) as TextController;
            }
            return instance;
        }
    }

    public GameObject textPrefab;
    public RectTransform canvanTransform;

    public float speed;
    public Vector3 direction;
	// Use this for initialization
	void Start () {
	
	}
    /// <summary>
    /// Allows us to create text effect in desired location
    /// </summary>
    public void CreateTextNofity(Vector3 postison, string text)
    {
        GameObject clone = Instantiate(textPrefab, postison, Quaternion.identity);
        // SetParent keeps the world transform by default, so the scale is set back to 1 after the
        // text joins the canvas.
        clone.transform.SetParent(canvanTransform);
        clone.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        clone.GetComponent<ComBatText>().Initialize(speed, direction);
        clone.GetComponent<Text>().text = text;
        // Each text object is removed two seconds after it is created.
        Destroy(clone, 2f);

    }
    public void EffectTextFly(string testShow)
    {
        // This needs a selected UI object, since the text appears at that object's position.
        Transform selected = EventSystem.current.currentSelectedGameObject.transform;
        CreateTextNofity(selected.position, GetLocalizationText(testShow));
    }

    private string GetLocalizationText(string textShow)
    {
        string noneChest = "NO CHEST";
        string freeChestWait = "FREE CHEST AVAILABLE EVERY THIRTY MINUTES";

        
        // Both sides are trimmed before comparing, so extra spaces around the message still match.
        if (textShow.Trim() == noneChest.Trim())
        {
            return LocalizationText.GetText("noChest");
        }
        else if (textShow.Trim() == freeChestWait.Trim())
        {

            // The localized free-chest text gets leading spaces before it is shown.
            string padding = "                                           ";

            return padding + LocalizationText.GetText("notifyWhenClickFreeBox");
        }
        return textShow;
    }
}
