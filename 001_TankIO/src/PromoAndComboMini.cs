/*
 * Shows a small promotion badge: a background icon chosen by pack type, a title, an optional tank
 * icon, and a countdown copied from another panel's text. ShowMiniPromotion sets the visuals and
 * starts one SetTimeRunning loop. That loop mirrors the source Text twice a second and asks
 * PromotionController for a replacement panel when the source is destroyed. SnapTo scrolls a
 * ScrollRect so a given child sits at the view's origin.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PromoAndComboMini : MonoBehaviour
{
    public Text timeLeftTxt;

    public Text valueTxt;

    public Image iconImg;

    public Image tankIconImg;

    public ScrollRect promotionContentScr;

    public RectTransform contentPanel;

    private void Initialization()
    {
        // All four references are looked up under the first child, so that child's hierarchy must
        // keep these names.
        timeLeftTxt = transform.GetChild(0).FindChild("TimeLeft").gameObject.GetComponent<Text>();
        valueTxt = transform.GetChild(0).FindChild("Value").gameObject.GetComponent<Text>();
        iconImg = transform.GetChild(0).FindChild("Promotion").GetComponent<Image>();
        tankIconImg = transform.GetChild(0).FindChild("Promotion").GetChild(0).GetComponent<Image>();
    }

    public void SnapTo(RectTransform target)
    {
        // Forces a layout pass first, so the positions read below are current.
        Canvas.ForceUpdateCanvases();
        // Moves the content by the target's offset from the content origin, both in the scroll
        // view's local space; for example, content at 0 and target at -300 give a position of 300.
        contentPanel.anchoredPosition =
    (Vector2)promotionContentScr.transform.InverseTransformPoint(contentPanel.position)
    - (Vector2)promotionContentScr.transform.InverseTransformPoint(target.position);
    }

    public void ShowMiniPromotion(string promotionPackType, Text timeRun, string promotionTitle = "", Sprite tankIcon = null)
    {
        iconImg.sprite = GetBackgroundSpriteIcon(promotionPackType);
        valueTxt.text = promotionTitle;
        // Stops the previous countdown loop, so only one loop writes timeLeftTxt.
        StopAllCoroutines();
        StartCoroutine(SetTimeRunning(timeRun, promotionPackType));
        if (promotionPackType == "tankPack")
        {
            tankIconImg.sprite = tankIcon;
            valueTxt.text = promotionTitle;
            tankIconImg.gameObject.SetActive(value: true);
        }
        else
        {
            tankIconImg.gameObject.SetActive(value: false);
        }
        if (promotionPackType == "coinPack" || promotionPackType == "gemPack" || promotionPackType == "welcomPack")
        {
            valueTxt.text = promotionTitle;
        }
    }

    /// <summary>
    /// Each pass copies the text, waits half a second and starts a fresh copy of itself. A
    /// destroyed source compares equal to null, so the loop polls each frame until a panel with
    /// "TimeLeft_txt" is found.
    /// </summary>
    private IEnumerator SetTimeRunning(Text timeRun, string panelTag)
    {
        timeLeftTxt.text = timeRun.text;
        yield return new WaitForSeconds(0.5f);
        while (timeRun == null)
        {
            GameObject panel = PromotionController.instance.ReGetLastRandomPanel(panelTag);
            if (panel != null)
            {
                timeRun = panel.transform.FindChild("TimeLeft_txt").GetComponent<Text>();
            }
            yield return null;
        }
        StartCoroutine(SetTimeRunning(timeRun, panelTag));
    }

    private Sprite GetBackgroundSpriteIcon(string promotionPackType)
    {
        Sprite result = null;
        // Loads the whole folder on every call; if several sprites share the name, the last one
        // wins, and no match returns null.
        Sprite[] sprites = Resources.LoadAll<Sprite>("BackgroundPromotionIcon");
        foreach (Sprite sprite in sprites)
        {
            if (sprite.name == promotionPackType)
            {
                result = sprite;
            }
        }
        return result;
    }
}
