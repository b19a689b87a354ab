/*
 * Drives one reusable popup for battle treasure boxes. Each Show method fills in the box name and
 * reward ranges. It then turns on the buttons that fit the box's state (ready to open, ready to
 * unlock, unlocking, or waiting behind another box) and rebinds their click handlers.
 * SetTextContent hides every button, so each Show method must call it before enabling its own
 * buttons. While a box is unlocking, a coroutine refreshes the countdown and gem price every
 * second and switches to the open view once time runs out. Hiding the popup, through OnDisable,
 * asks TreasureBoxBattleController to refresh its box display.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using TankIO;
using System.Collections.Generic;

public class BoxBattleController : MonoBehaviour {

    public BoxController boxController;
    public Text nameBox_txt, coinRec_txt, gemRec_txt, EXPRec_txt, skinCardRec_txt, skillCardRec_txt, timeUpgrade_txt, openBox_txt, gemNeeded_txt;
    public Transform[] nextBoxTransfArr;
    public GameObject timeCont_GO, treasureBox;
    public Button viewAds_btn, open_btn, buy_btn;

    /// <summary>
    /// Remembered so RunningTimeLeft can reopen the popup in its open state for the same box once
    /// the timer ends.
    /// </summary>
    private int currentBoxIndex = 0, currentBoxId;
    private string originOpenButtonTxt;
    private string originTimeLeftStr;
    /// <summary>
    /// Latest gem price computed by RunningTimeLeft. The buy handler of the unlocking view reads it
    /// at click time, so the charge follows the countdown.
    /// </summary>
    private int gemNeedForOpen = 0;

    /// <summary>
    /// Each array holds a min/max pair per box id, at indices boxId*2 and boxId*2+1.
    /// </summary>
    public short[] coinArr, gemArr, EXPArr, skinCardArr, skillCardArr;

    void Awake()
    {
        // Arrays are reference types, so these fields share the treasure manager's arrays rather
        // than holding separate data.
        coinArr = MainMenu.instand.treasureManager.boxController.coinArr;
        gemArr = MainMenu.instand.treasureManager.boxController.gemArr;
        EXPArr = MainMenu.instand.treasureManager.boxController.EXPArr;
        skinCardArr = MainMenu.instand.treasureManager.boxController.skinCardArr;
        skillCardArr = MainMenu.instand.treasureManager.boxController.skillCardArr;
        // The #NAME placeholder is filled with the unlock duration in ShowPopupUnlockBattleBox.
        originOpenButtonTxt = LocalizationText.GetText("unlock") + " #NAME";
        // #BRL becomes a line break; #NUMBER is later replaced with the remaining time.
        originTimeLeftStr = LocalizationText.GetText("unlocking").Replace("#BRL", "\n") + " #NUMBER";
    }
    void OnEnable()
    {
        Debug.Log(adsManager.instant.rewardBasedVideo.IsLoaded());
        // The ads button is enabled only if a rewarded video is already loaded when the popup
        // appears; this is not rechecked while it stays open.
        if (adsManager.instant.rewardBasedVideo.IsLoaded())
        {
            viewAds_btn.interactable = true;
        }
        else
        {
            viewAds_btn.interactable = false;
        }
    }

    void OnDisable()
    {
        // Every hide triggers this delayed refresh, including hides done by the button handlers
        // below.
        TreasureBoxBattleController.instance.ShowBoxBattleInfoWithDelay();
    }

    public void ShowPopupOpenBattleBox(int boxIndex, int boxId)
    {
        string txt = LocalizationText.GetText("open");
        nameBox_txt.text = TreasureManager.nameBoxArr[boxId];
        SetTextContent(boxId);
        open_btn.gameObject.SetActive(true);
        openBox_txt.text = txt;
        // The popup is reused across boxes; clearing first keeps an earlier box's handler from
        // firing as well.
        open_btn.onClick.RemoveAllListeners();
        open_btn.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);

            MainMenu.instand.treasureManager.OpenBoxBattle(boxId);
            // A gem cost of 0 marks this as a free open.
            GameSparksManager.Instance.OpenBoxBattle(boxIndex, 0, 2);

            Dictionary<string, object> customInfoDic = new Dictionary<string, object>();
            customInfoDic.Add("Box Name", TreasureManager.originNameBoxArr[boxId]);
            customInfoDic.Add("Type", "Open Battle Box");
            FabricTrackEvent.SendLogEventCustom("Open Box", customInfoDic);
        });
    }

    public void ShowPopupUnlockBattleBox(int boxIndex, int boxId, string timeUpgrade)
    {
        currentBoxIndex = boxIndex;
        currentBoxId = boxId;
        nameBox_txt.text = TreasureManager.nameBoxArr[boxId];
        SetTextContent(boxId);
        open_btn.gameObject.SetActive(true);
        originOpenButtonTxt = LocalizationText.GetText("unlock") + " #NAME";
        // For example, a timeUpgrade of "03:00:00" makes the button read the localized unlock word
        // followed by "03:00:00".
        openBox_txt.text = originOpenButtonTxt.Replace("#NAME", timeUpgrade);

        ConverStringToMilisecond(timeUpgrade);

        open_btn.onClick.RemoveAllListeners();
        open_btn.onClick.AddListener(() =>
        {
            // The server is asked to start the timer, then the local controller records it and
            // rebuilds its box info before the popup closes.
            GameSparksManager.Instance.StartReduceTimeBoxBattle(boxIndex, 2);
            TreasureBoxBattleController.instance.SetTimeRunningTimeForBattleBox(boxIndex);
            TreasureBoxBattleController.instance.CreateBoxBattleInfo();
            gameObject.SetActive(false);
        });

    }

    public void ShowPopupWaitingTimeBattleBox(int boxId, int indexBox, int gemNeedToOpen)
    {
        currentBoxIndex = indexBox;
        currentBoxId = boxId;
        nameBox_txt.text = TreasureManager.nameBoxArr[boxId];
        SetTextContent(boxId);
        open_btn.gameObject.SetActive(false);
        viewAds_btn.gameObject.SetActive(true);
        timeCont_GO.SetActive(true);
        buy_btn.gameObject.SetActive(true);
        gemNeeded_txt.text = "" + gemNeedToOpen;
        // Unity runs the coroutine up to its first yield right away, so gemNeedForOpen is already
        // set before the buy listener below is attached.
        StartCoroutine(RunningTimeLeft());

        buy_btn.onClick.RemoveAllListeners();
        viewAds_btn.onClick.RemoveAllListeners();
        buy_btn.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);

            int currentGem = GameSparksManager.Instance.applicationUser.gem;
            // Checks the price computed by the latest tick, not the gemNeedToOpen argument.
            if (currentGem < gemNeedForOpen)
            {
                PopupController.instance.ShowPopupNotEnoughGem();
                return;
            }
            MainMenu.instand.treasureManager.OpenBoxBattle(boxId);
            GameSparksManager.Instance.OpenBoxBattle(indexBox, gemNeedForOpen, 2);

            Dictionary<string, object> customInfoDic = new Dictionary<string, object>();
            customInfoDic.Add("Box Name", TreasureManager.originNameBoxArr[boxId]);
            customInfoDic.Add("Type", "Open Battle Box With Gems");
            FabricTrackEvent.SendLogEventCustom("Open Box", customInfoDic);
        });

        viewAds_btn.onClick.AddListener(() =>
        {
            // The box index is passed along so the rewarded video's outcome can be applied to this
            // box.
            ShopInit.instance.CallVideosADs(4, indexBox);
            Dictionary<string, object> customInfoDic = new Dictionary<string, object>();
            customInfoDic.Add("Box Name", TreasureManager.originNameBoxArr[boxId]);
            customInfoDic.Add("Type", "Open Battle Box View Ads");
            FabricTrackEvent.SendLogEventCustom("Open Box", customInfoDic);
        });
    }

    public void ShowPopupWaitingAnotherBattle(int boxId, int indexBox, int gemNeedToOpen)
    {
        string txt = LocalizationText.GetText("unlockingAnotherBoxWarn");
        nameBox_txt.text = TreasureManager.nameBoxArr[boxId];
        SetTextContent(boxId);
        // SetTextContent has just hidden all buttons, so only the timer area and buy button are
        // shown here; the open and ads buttons stay hidden.
        timeCont_GO.gameObject.SetActive(true);
        buy_btn.gameObject.SetActive(true);
        // Unity rich text shows the warning in red at a larger size in place of a countdown.
        timeUpgrade_txt.text = "<color=red><size=35>" + txt + "</size></color>";
        gemNeeded_txt.text = "" + gemNeedToOpen;
        buy_btn.onClick.RemoveAllListeners();
        buy_btn.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);

            int currentGem = GameSparksManager.Instance.applicationUser.gem;
            // Unlike the unlocking view, this compares against the price fixed when the popup was
            // shown.
            if (currentGem < gemNeedToOpen)
            {
                PopupController.instance.ShowPopupNotHaveEnoughValue("GEMS");
                return;
            }
            MainMenu.instand.treasureManager.OpenBoxBattle(boxId);
            GameSparksManager.Instance.OpenBoxBattle(indexBox, gemNeedToOpen, 2);

            Dictionary<string, object> customInfoDic = new Dictionary<string, object>();
            customInfoDic.Add("Box Name", TreasureManager.originNameBoxArr[boxId]);
            customInfoDic.Add("Type", "Open Battle Box With Gems");
            FabricTrackEvent.SendLogEventCustom("Open Box", customInfoDic);
        });
    }
    /// <summary>
    /// Parses "h:m:s" into milliseconds. For example, "01:02:03" gives 3723 seconds, and
    /// multiplying by 1000L yields 3,723,000 as a long. Fewer than three parts or non-numeric parts
    /// throw.
    /// </summary>
    private long ConverStringToMilisecond(string str)
    {
        string[] arrStrTime = str.Split(':');
        int hour = int.Parse(arrStrTime[0]);
        int minute = int.Parse(arrStrTime[1]);
        int second = int.Parse(arrStrTime[2]);
        return (hour * 3600 + minute * 60 + second) * 1000L;
    }

    IEnumerator RunningTimeLeft()
    {
        // Time left and the run-out flag are read fresh from TreasureBoxBattleController on each
        // tick, so this popup keeps no timer of its own.
        bool isRunOutTime = TreasureBoxBattleController.instance.isRunOutTime;
        string timeLeftStr = TreasureBoxBattleController.instance.timeLeftStr;

        originTimeLeftStr = LocalizationText.GetText("unlocking").Replace("#BRL", "\n") + " #NUMBER";
        timeUpgrade_txt.text = originTimeLeftStr.Replace("#NUMBER", timeLeftStr);
        gemNeedForOpen = TreasureBoxBattleController.instance.GetGemNeedForUpgrade(timeLeftStr);
        gemNeeded_txt.text = gemNeedForOpen.ToString();
        // Once time has run out, the popup is redrawn as the free-open view and no further tick is
        // scheduled.
        if (isRunOutTime)
        {
            ShowPopupOpenBattleBox(currentBoxIndex, currentBoxId);
            yield break;
        }
        yield return new WaitForSeconds(1f);
        // Each tick starts a new coroutine instead of looping, so a single refresh chain continues
        // once per second.
        StartCoroutine(RunningTimeLeft());
    }

    void DisableAllButton()
    {
        buy_btn.gameObject.SetActive(false);
        timeCont_GO.SetActive(false);
        open_btn.gameObject.SetActive(false);
        viewAds_btn.gameObject.SetActive(false);
    }

    void SetTextContent(int boxId)
    {
        // Box id 6 shows fixed reward texts instead of reading the arrays.
        if (boxId == 6)
        {
            coinRec_txt.text = "20 - 50";
            gemRec_txt.text = "1 - 2";
            EXPRec_txt.text = "1 - 2";
            skinCardRec_txt.text = "0 - 0";
            skillCardRec_txt.text = "0 - 0";
        }
        else
        {
            Debug.Log(boxId);
            // For example, boxId 2 gives index 4, so each reward reads elements 4 (min) and 5
            // (max).
            byte numberIndex = (byte)(boxId * 2);
            // When min equals max, one grouped number such as "1,200" is shown; otherwise a range
            // such as "100 - 200" is shown.
            coinRec_txt.text = (coinArr[numberIndex] - coinArr[numberIndex + 1]) == 0 ? coinArr[numberIndex].ToString("#,##0") :
                (coinArr[numberIndex]).ToString("#,##0") + " - " + (coinArr[numberIndex + 1]).ToString("#,##0");
            gemRec_txt.text = (gemArr[numberIndex] - gemArr[numberIndex + 1]) == 0 ? gemArr[numberIndex].ToString("#,##0") :
                (gemArr[numberIndex]).ToString("#,##0") + " - " + (gemArr[numberIndex + 1]).ToString("#,##0");
            EXPRec_txt.text = (EXPArr[numberIndex] - EXPArr[numberIndex + 1]) == 0 ? EXPArr[numberIndex].ToString("#,##0") :
                (EXPArr[numberIndex]).ToString("#,##0") + " - " + (EXPArr[numberIndex + 1]).ToString("#,##0");

            skinCardRec_txt.text = (skinCardArr[numberIndex] - skinCardArr[numberIndex + 1]) == 0 ? skinCardArr[numberIndex].ToString("#,##0") :
                (skinCardArr[numberIndex]).ToString("#,##0") + " - " + (skinCardArr[numberIndex + 1]).ToString("#,##0");
            skillCardRec_txt.text = (skillCardArr[numberIndex] - skillCardArr[numberIndex + 1]) == 0 ? skillCardArr[numberIndex].ToString("#,##0") :
                (skillCardArr[numberIndex]).ToString("#,##0") + " - " + (skillCardArr[numberIndex + 1]).ToString("#,##0");
        }
        // Always hides every button, so callers must enable the buttons they need after this call.
        DisableAllButton();
    }

}
