/*
 * Binds a combo offer panel's text, image and button widgets by finding named child transforms,
 * then copies the time-left text into an optional title text every frame while the panel is
 * enabled. OnEnable turns copying on only if the title is already assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComboPanelController : MonoBehaviour {

	public Text tankNameTxt;
	public Text gemBonusTxt;
	public Text saleOffTxt;
	public Text timeLeftTxt;
	public Text timeLeftTitleTxt;
	public Text priceText;
	public Text originPriceText;
	public Image tankImg;
	public Button purchaseBtn;

    /// <summary>
    /// Cleared in OnDisable, so Update copies text only while the panel is enabled and had a title
    /// on enabling.
    /// </summary>
    private bool isActiveGO;

    void Update() {
        if (isActiveGO)
            SyncTimeLeftText();
    }

	public void Initilization() {
		tankNameTxt = transform.FindChild ("NameTank_").GetComponent<Text> ();
		gemBonusTxt = transform.FindChild ("TypeBonus").GetComponent<Text> ();
		saleOffTxt = transform.FindChild ("Due_txt").GetComponent<Text> ();
		timeLeftTxt = transform.FindChild ("TimeLeft_txt").GetComponent<Text> ();
		purchaseBtn = transform.FindChild ("Buy_btn").GetComponent<Button> ();
		priceText = purchaseBtn.transform.FindChild ("Price_txt").GetComponent<Text> ();
		originPriceText = transform.FindChild ("Dued_text").GetComponent<Text> ();
		tankImg = transform.FindChild ("Tank_img").GetComponent<Image> ();

        // The title child is optional; when absent, timeLeftTitleTxt keeps its previous value.
        Transform timeLeftTitleTransform = transform.FindChild("TimeLeftTitle_txt");
        if (timeLeftTitleTransform != null)
            timeLeftTitleTxt = timeLeftTitleTransform.GetComponent<Text>();
	}

    private void SyncTimeLeftText() {
        timeLeftTitleTxt.text = timeLeftTxt.text;
    }

    void OnEnable()
    {
        if (timeLeftTitleTxt != null)
            isActiveGO = true;
    }

    void OnDisable()
    {
        isActiveGO = false;
    }
}
