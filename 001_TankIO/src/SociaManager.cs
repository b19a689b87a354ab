/*
 * Drives the social panel's player search and Facebook invite lists, and keeps unread badges for
 * friend and gift notifications. A name search goes to GameSparksManager, and its results come
 * back through the PlayerFinds setter, which sorts them and fills the result rows. Invitable
 * Facebook friends are fetched through the Graph API into two lists. GetInvite fills a popup.
 * GetInviteMain and the next and back buttons fill a paged main list. Each callback builds
 * FriendItem rows plus matching id and name lists, and PressInvite sends the ids. The index of
 * each page that was invited is recorded, and the popup skips to the next page when its first page
 * is already in that record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.MiniJSON;
using GameSparks.Api.Messages;
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Core;
using TankIO;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using Text = UnityEngine.UI.Text;
using Facebook.Unity;

[Serializable]

public class SociaManager : MonoBehaviour
{
    /// <summary>
    /// Sub-panels. NotifycationGift and NotifycationFriend check whether the gift and not-accepted
    /// panels are active, reaching them through MainMenu's social manager.
    /// </summary>
    public FriendManager friendManager;
    public NotacceptManager notacceptManager;
    public GiftSocialManager giftSocialManager;
    public Text noFindPlayer;
    public Text inputYourFriendNameToFind;
    
    public Transform tapClickTransform;
    public Transform friendPanelTransform;
    public Transform FBPanelTransform;
   
    public Transform playerInfoGSContent;
    public GameObject playerItemGSGameObject;
    /// <summary>
    /// Existing result rows that OnChangePlayerFinds reuses. Rows it creates for extra results are
    /// parented to playerInfoGSContent but are not added to this list.
    /// </summary>
    public List<Transform> playerItemGSList = new List<Transform>();
    public GameObject giftItemGSGameObject;
    public GameObject giftSendRequestItem;
    /// <summary>
    /// Assigned only through PlayerFinds, so after the first assignment it is never null.
    /// </summary>
    private List<UserItem> playerFinds;

    //facebook
    public Text loginFBDialog;
    public Button inviteFriendFb; 
    public InputField inputFindName;
    public Transform ScrollInvite;
    public Transform SCrollInviteMain;
    public GameObject invite_obj;
    public GameObject inviteFBmain_obj;
    public Image checkAllbtn_img;
    /// <summary>
    /// State of the check-all toggle. FriendsDataCallBack and Pagination reset it to true when they
    /// rebuild the rows.
    /// </summary>
    public bool isCheckAll = true;
    //list
    public List<string> fbIDArray = new List<string>();
    public List<string> fbNameArray = new List<string>();
    /// <summary>
    /// Ids passed as exclusions to the invite dialog. Pagination also skips building rows for them.
    /// </summary>
    public List<string> fbexcludeIds = new List<string>();
    public List<FriendItem> friendITem_Cs = new List<FriendItem>();
    public string inviteStr;
    public List<string> requestID = new List<string>();

    /// <summary>
    /// Graph paging URLs taken from the last response. PressNextBtn and PressBackBtn null them once
    /// used, so a second press before the reply arrives sends nothing.
    /// </summary>
    public string nextStr;
    public string previous;
    public bool isLoad;
    /// <summary>
    /// Zero-based page index. FriendsDataCallBack resets it to 0, PressNextBtn increments it, and
    /// PressBackBtn decrements it but never below 0.
    /// </summary>
    private int curindexPage;

    /// <summary>
    /// Page indexes for which a request was sent, appended by appRequestCallback.
    /// </summary>
    public List<int> invitedPage = new List<int>();
    

    public Text notifycationAll_txt;
    /// <summary>
    /// Running total shown on the overall badge. OnEnable resets it to 0.
    /// </summary>
    public int notifycationAllNotSeen;

    public Text notifycationFriend_txt;
    public int notifycationFriendNotSeen;

    public Text notifycationGift_txt;
    public int notifycationGiftNotSeen;

    public GameObject[] fbStatusMenu_obj;

    /// <summary>
    /// Reuses existing rows before creating new ones. Example: 3 rows and 5 results, so rows 0–2
    /// get results 0–2 and two new rows are made for results 3 and 4. With 5 rows and 3 results,
    /// rows 3 and 4 get a null item.
    /// </summary>
    private void OnChangePlayerFinds()
    {
        if (playerFinds.Count <= 0)
        {
            noFindPlayer.gameObject.SetActive(true);
            inputYourFriendNameToFind.gameObject.SetActive(false);
            playerInfoGSContent.gameObject.SetActive(false);
            // The localized not-found text has #NAME replaced by the typed query.
            noFindPlayer.text = LocalizationText.GetText("searchFriendNotMath").Replace("#NAME", inputFindName.text);
        }
        else
        {
            noFindPlayer.gameObject.SetActive(false);
            inputYourFriendNameToFind.gameObject.SetActive(false);
            playerInfoGSContent.gameObject.SetActive(true);
            if (playerItemGSList.Count < playerFinds.Count)
            {
                int i = 0;
                for (i = 0; i < playerItemGSList.Count; i++)
                {
                    playerItemGSList[i].GetComponent<PlayerFindItem>().Item = playerFinds[i];
                }

                for (int j = i; j < playerFinds.Count; j++)
                {
                    PlayerFindItem findItem =
                        Instantiate(playerItemGSGameObject, playerInfoGSContent).GetComponent<PlayerFindItem>();
                    findItem.Item = playerFinds[j];
                }
            }
            else
            {
                int i = 0;
                for (i = 0; i < playerFinds.Count; i++)
                {
                    playerItemGSList[i].GetComponent<PlayerFindItem>().Item = playerFinds[i];
                }

                for (int j = i; j < playerItemGSList.Count; j++)
                {
                    playerItemGSList[j].GetComponent<PlayerFindItem>().Item = null;
                }
            }
        }
    }

    /// <summary>
    /// The setter sorts results ascending by Score. Null becomes an empty list, so the not-found
    /// message shows.
    /// </summary>
    public List<UserItem> PlayerFinds
    {
        get => playerFinds;
        set
        {
            if (value != null)
                playerFinds = value.OrderBy(x => x.Score).ToList();
            else
                playerFinds = new List<UserItem>();

            OnChangePlayerFinds();
        }
    }

    /// <summary>
    /// Queries shorter than two characters are ignored. Otherwise the loading panel is shown and
    /// the text goes to GameSparksManager.FindPlayers with 10 and 0.
    /// </summary>
    public void SearchFriend()
    {
        if (inputFindName.text.Length < 2)
        {
            return;
        }
        else
        {
            MainMenu.instand.panelLoading.gameObject.SetActive(true);
            GameSparksManager.Instance.FindPlayers(inputFindName.text, 10, 0);
        }
    }

    /// <summary>
    /// Requests up to 50 invitable friends with names and 100×100 pictures for the popup, handled
    /// by FriendsDataCallBack. Without a Facebook login it starts the connection instead.
    /// </summary>
    public void GetInvite()
    {
        if (FB.IsLoggedIn)
        {
            MainMenu.instand.panelLoading.gameObject.SetActive(true);
            FB.API("/me?fields=invitable_friends.limit(50).fields(first_name,id,last_name,picture.width(100).height(100),name)",
                HttpMethod.GET, FriendsDataCallBack, null);
        }
        else
        {
            MainMenu.instand.facebookManager.ConnectToFacebook();
        }
    }

    /// <summary>
    /// Loads the main list in pages of 30. isLoad is set by FriendsDataCallBack2 on a response, so
    /// later calls return early while it stays true.
    /// </summary>
    public void GetInviteMain()
    {
        if (!FB.IsLoggedIn)
        {
            return;
        }

        if (isLoad)
        {
            return;
        }

        FB.API("/me?fields=invitable_friends.limit(30).fields(first_name,id,last_name,picture.width(100).height(100),name)",
            HttpMethod.GET, FriendsDataCallBack2, null);
    }

    /// <summary>
    /// Returns the value cast to string, or an empty string when the key is missing. A non-string
    /// value throws InvalidCastException.
    /// </summary>
    private string getDataValueForKey(Dictionary<string, object> dict, string key)
    {
        object value;
        if (dict.TryGetValue(key, out value))
        {
            return (string) value;
        }

        return string.Empty;
    }

    /// <summary>
    /// Flips isCheckAll, shows the check image when true, and checks or unchecks every current row
    /// to match.
    /// </summary>
    public void PressCheckAll()
    {
        if (isCheckAll)
        {
            checkAllbtn_img.enabled = false;
            isCheckAll = false;
            for (int i = 0; i < friendITem_Cs.Count; i++)
            {
                friendITem_Cs[i].Uncheck();
            }
        }
        else
        {
            checkAllbtn_img.enabled = true;
            isCheckAll = true;
            for (int i = 0; i < friendITem_Cs.Count; i++)
            {
                friendITem_Cs[i].CheckAll();
            }
        }
    }
    /// <summary>
    /// Destroy takes effect at the end of the frame, so childCount stays constant while this loop
    /// runs.
    /// </summary>
    public void ClearItem2()
    {
        for (int i = 0; i < SCrollInviteMain.transform.childCount; i++)
        {
            Destroy(SCrollInviteMain.transform.GetChild(i).gameObject);
        }
    }

    public void ClearItem()
    {
        for (int i = 0; i < ScrollInvite.transform.childCount; i++)
        {
            Destroy(ScrollInvite.transform.  GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// FB.AppRequest opens the dialog for fbIDArray, excluding fbexcludeIds, with 200 as the
    /// recipient limit and "Tank Raid" as the title.
    /// </summary>
    public void PressInvite()
    {
        if (FB.IsLoggedIn)
        {
            FB.AppRequest(inviteStr, fbIDArray.ToArray(), null, fbexcludeIds, 200,null,
                "Tank Raid", appRequestCallback);
        }
        else
        {
            MainMenu.instand.facebookManager.ConnectToFacebook();
        }
    }

    /// <summary>
    /// Opens an ask-for request dialog. RequestGifCallBack clears requestID whatever the outcome.
    /// </summary>
    public void PressFBRequestGift()
    {
        requestID.Add("YOUR_FB_USER_ID");
        FB.AppRequest(inviteStr, OGActionType.ASKFOR,
            "YOUR_FB_OBJECT_ID", null, null, null, string.Empty,
            string.Empty, RequestGifCallBack);
    }

    private void RequestGifCallBack(IResult result)
    {
        requestID.Clear();
        if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.Log(result.Error);
        }
        else
        {
            Debug.Log(result.RawResult);
        }
    }
    /// <summary>
    /// Only for a sent, not-cancelled request: reports the names to GameSparks, records the current
    /// page as invited, clears the main rows and ids, and requests the next page.
    /// </summary>
    private void appRequestCallback(IResult result)
    {
        if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.Log(result.Error);
        }
        else
        {
            Debug.Log(result.RawResult);
            if (!result.Cancelled)
            {
                GameSparksManager.Instance.InviteFBFriend(fbNameArray);
                invitedPage.Add(curindexPage);
                friendITem_Cs.Clear();
                fbIDArray.Clear();
                ClearItem2();
                PressNextBtn();
            }

        }
    }
    /// <summary>
    /// Hides the given panel and resets the popup's rows and the id and name lists.
    /// </summary>
    public void CloseInvitePanel(GameObject obj)
    {
        obj.SetActive(false);
        friendITem_Cs.Clear();
        fbIDArray.Clear();
        fbNameArray.Clear();
        ClearItem();
    }

    public void RemoveInviteIndex(string fbid, string name)
    {
        fbIDArray.Remove(fbid);
        fbNameArray.Remove(name);
    }

    public void AddInviteIndex(string fbid, string name)
    {
        fbIDArray.Add(fbid);
        fbNameArray.Add(name);
    }

    #region Pagination

    /// <summary>
    /// Shows loading and requests the next page, handled by Pagination. nextStr is cleared at once
    /// so repeated presses send nothing until the reply sets it again.
    /// </summary>
    public void PressNextBtn()
    {
        if (nextStr != null)
        {
            MainMenu.instand.panelLoading.gameObject.SetActive(true);
            FB.API(nextStr, HttpMethod.GET, Pagination, null);
            nextStr = null;
            curindexPage++;
        }
    }

    /// <summary>
    /// Hides the popup scroll view and moves it to a fixed world y before requesting the previous
    /// page.
    /// </summary>
    public void PressBackBtn()
    {
        if (previous != null)
        {
            ScrollInvite.gameObject.SetActive(false);
            Vector3 posv = ScrollInvite.GetComponent<RectTransform>().position;
            posv.y = -1688.614f;
            ScrollInvite.GetComponent<RectTransform>().position = posv;
            MainMenu.instand.panelLoading.gameObject.SetActive(true);
            FB.API(previous, HttpMethod.GET, Pagination, null);
            if (curindexPage > 0)
                curindexPage--;
            previous = null;
        }
    }

    /// <summary>
    /// Handles next and back replies for the main list. In these replies data and paging sit at the
    /// top level, while in the first-page replies they sit under invitable_friends.
    /// </summary>
    private void Pagination(IGraphResult result)
    {
        isCheckAll = true;
        fbIDArray.Clear();
        fbNameArray.Clear();
        friendITem_Cs.Clear();
        ClearItem2();
        MainMenu.instand.panelLoading.gameObject.SetActive(false);

        // results block
        if (result.ResultDictionary != null)
        {
            int count = 0;
            var responseDictionary = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
            List<object> friendList = responseDictionary["data"] as List<object>;

            foreach (var dict in friendList)
            {
                // count is the 1-based position within this page, used to tell when the last entry
                // is reached.
                count++;
                Dictionary<string, object> entries = dict as Dictionary<string, object>;
                Dictionary<string, object> data = (Dictionary<string, object>) entries["picture"];
                Dictionary<string, object> dataUrl = data["data"] as Dictionary<string, object>;
                string fbid = entries["id"] as string;
                // Excluded ids get no row. If the last entry is excluded and no row was built on
                // this page, the next page is requested. Example: 30 entries, all excluded, so
                // count reaches 30 with zero rows, and PressNextBtn fires.
                if (fbexcludeIds.Contains(fbid))
                {
                    if ((count == friendList.Count) && friendITem_Cs.Count == 0)
                    {
                        PressNextBtn();
                    }

                    continue;
                }

                FriendItem friendItem = Instantiate(inviteFBmain_obj, SCrollInviteMain).GetComponent<FriendItem>();
                friendItem.fbid = fbid;
                string name = entries["name"] as string;
                friendItem.name_txt.text = name;
                fbNameArray.Add(name);
                //getPic
                friendItem.LoadAvatar(dataUrl["url"] as string);
                friendItem.transform.localScale = new Vector3(1, 1, 1);


                fbIDArray.Add(fbid);
                friendITem_Cs.Add(friendItem);
            }

            object paging = responseDictionary["paging"];
            Dictionary<string, object> pagingData = paging as Dictionary<string, object>;
            previous = null;
            nextStr = null;
            // These URLs are what the next and back buttons request next.
            Utilities.TryGetValue(pagingData, "next", out nextStr);
            Utilities.TryGetValue(pagingData, "previous", out previous);
        }
    }

    #endregion


    /// <summary>
    /// Fills the main list from its first page. Unlike Pagination it clears nothing first and skips
    /// no excluded ids, and it does not hide the loading panel.
    /// </summary>
    private void FriendsDataCallBack2(IGraphResult result)
    {
        if (result.ResultDictionary != null)
        {
            isLoad = true;
            object invitable_friends = null;

            var responseDictionary = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
            responseDictionary.TryGetValue("invitable_friends", out invitable_friends);
            // Casting throws if invitable_friends is missing, because TryGetValue leaves it null.
            object paging = ((Dictionary<string, object>) invitable_friends)["paging"];
            Dictionary<string, object> pagingData = paging as Dictionary<string, object>;
            previous = null;
            nextStr = null;
            Utilities.TryGetValue(pagingData, "next", out nextStr);
            Utilities.TryGetValue(pagingData, "previous", out previous);
            List<object> friendList = ((Dictionary<string, object>) invitable_friends)["data"] as List<object>;
            foreach (var dict in friendList)
            {
                Dictionary<string, object> entries = dict as Dictionary<string, object>;
                Dictionary<string, object> data = (Dictionary<string, object>) entries["picture"];
                Dictionary<string, object> dataUrl = data["data"] as Dictionary<string, object>;
                string fbid = entries["id"] as string;

                FriendItem friendItem = Instantiate(inviteFBmain_obj, SCrollInviteMain).GetComponent<FriendItem>();
                friendItem.fbid = fbid;
                string name = entries["name"] as string;
                friendItem.name_txt.text = name;
                fbIDArray.Add(fbid);
                fbNameArray.Add(name);
                friendItem.LoadAvatar(dataUrl["url"] as string);
                friendItem.transform.localScale = new Vector3(1, 1, 1);
                friendITem_Cs.Add(friendItem);
            }
        }
    }

    /// <summary>
    /// Clears the popup's rows and lists, hides loading, and, on a result, rebuilds page 0 of the
    /// popup.
    /// </summary>
    private void FriendsDataCallBack(IGraphResult result)
    {
        isCheckAll = true;
        checkAllbtn_img.enabled = true;
        ClearItem();
            friendITem_Cs.Clear();
            fbIDArray.Clear();
            fbNameArray.Clear();
        
        MainMenu.instand.panelLoading.gameObject.SetActive(false);
        // results block
        if (result.ResultDictionary != null)
        {
            object invitable_friends = null;
            curindexPage = 0;
            var responseDictionary = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
            responseDictionary.TryGetValue("invitable_friends", out invitable_friends);
            object paging = ((Dictionary<string, object>) invitable_friends)["paging"];
            Dictionary<string, object> pagingData = paging as Dictionary<string, object>;
            previous = null;
            nextStr = null;
            Utilities.TryGetValue(pagingData, "next", out nextStr);
            Utilities.TryGetValue(pagingData, "previous", out previous);
            // If page 0 was already invited, no rows are built and the next page is requested. Its
            // reply is handled by Pagination.
            if (invitedPage != null)
            {
                if (invitedPage.Contains(curindexPage))
                {
                    PressNextBtn();
                    return;
                }
            }

            List<object> friendList = ((Dictionary<string, object>) invitable_friends)["data"] as List<object>;
            foreach (var dict in friendList)
            {
                Dictionary<string, object> entries = dict as Dictionary<string, object>;
                Dictionary<string, object> data = (Dictionary<string, object>) entries["picture"];
                Dictionary<string, object> dataUrl = data["data"] as Dictionary<string, object>;
                string fbid = entries["id"] as string;

                GameObject obj = Instantiate(invite_obj, ScrollInvite);
                FriendItem friendItem = obj.GetComponent<FriendItem>();
                friendItem.fbid = fbid;
                string name = entries["name"] as string;
                friendItem.name_txt.text = name;
                fbNameArray.Add(name);
                friendItem.LoadAvatar(dataUrl["url"] as string);
                obj.transform.localScale = new Vector3(1, 1, 1);


                fbIDArray.Add(fbid);
                friendITem_Cs.Add(friendItem);
            }
        }
    }

    /// <summary>
    /// Resets the search UI and the overall badge each time the panel opens. fbStatusMenu_obj[0]
    /// shows when logged out and [1] when logged in, and logging in also loads the main invite
    /// list.
    /// </summary>
    public void OnEnable()
    {
        inputYourFriendNameToFind.gameObject.SetActive(true);
        noFindPlayer.gameObject.SetActive(false);
        inputFindName.text = string.Empty;

        notifycationAll_txt.transform.parent.gameObject.SetActive(false);
        notifycationAllNotSeen = 0;
        if (FB.IsLoggedIn)
        {
            fbStatusMenu_obj[0].SetActive(false);
            fbStatusMenu_obj[1].SetActive(true);
            GetInviteMain();
        }
        else
        {
            fbStatusMenu_obj[0].SetActive(true);
            fbStatusMenu_obj[1].SetActive(false);
            friendITem_Cs.Clear();
            fbIDArray.Clear();
            ClearItem2();
        }
    }
    /// <summary>
    /// The gift badge grows only while the gift panel is hidden. Example: hidden, then counts 2 and
    /// 3 give a badge of 5. The count always goes on to NotifycationAll.
    /// </summary>
    public void NotifycationGift(int count)
    {
        if (!MainMenu.instand.socialManager.giftSocialManager.gameObject.activeSelf)
        {
            notifycationGift_txt.transform.parent.gameObject.SetActive(true);
            notifycationGiftNotSeen += count;
            notifycationGift_txt.text = notifycationGiftNotSeen.ToString();
        }

        NotifycationAll(count);
    }
    /// <summary>
    /// Same as NotifycationGift, but for the not-accepted friend panel and its badge.
    /// </summary>
    public void NotifycationFriend(int count)
    {
        if (!MainMenu.instand.socialManager.notacceptManager.gameObject.activeSelf)
        {
            notifycationFriend_txt.transform.parent.gameObject.SetActive(true);
            notifycationFriendNotSeen += count;
            notifycationFriend_txt.text = notifycationFriendNotSeen.ToString();
        }
        NotifycationAll(count);
    }

    /// <summary>
    /// While this panel is active the overall badge is hidden and the count is dropped. Otherwise
    /// it adds the count to the running total and shows it.
    /// </summary>
    void NotifycationAll(int count)
    {
        if (gameObject.activeSelf)
        {
            notifycationAll_txt.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            notifycationAll_txt.transform.parent.gameObject.SetActive(true);
            notifycationAllNotSeen += count;
            notifycationAll_txt.text = notifycationAllNotSeen.ToString();
        }
    }
}
