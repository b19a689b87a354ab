/*
 * A row in a friend-invite list. It keeps a checked flag, shows it with a checkbox image, and
 * reports each change to the main menu's social manager through AddInviteIndex or
 * RemoveInviteIndex, using this row's fbid and displayed name. PressInvite sends an app request to
 * this one friend when logged in, and otherwise asks the facebook manager to connect. A
 * successful, uncancelled reply reports the name through GameSparksManager.InviteFBFriend, drops
 * the row from the social manager's lists and destroys it.
 */
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FriendItem : MonoBehaviour {

    public Image avatar_img;
    public Text name_txt;
    public Image boxCheck_img;
    public string fbid;
    public int Index;
    public List<string> fbIDArray;
    public List<string> fbNameArray;
    List<string> fbIDArraytemp;

    public Text invite_txt;
    public bool isCheck = true;
	// Use this for initialization
	void Start()
    {
       
	}

    private void OnEnable()
    {
        // When not logged in, the row destroys its own GameObject; Destroy takes effect after the
        // current frame, so the label below is still set.
        if (!FB.IsLoggedIn)
        {
            Destroy(this.gameObject);
        }
        invite_txt.text = LocalizationText.GetText("invite");
    }

    /// <summary>
    /// Uncheck and CheckAll act only when the state actually changes, so repeated calls never add
    /// or remove the same id twice.
    /// </summary>
    public void Uncheck()
    {
        if (isCheck)
        {
            isCheck = false;
            boxCheck_img.enabled = false;
            TankIO.MainMenu.instand.socialManager.RemoveInviteIndex(fbid, name_txt.text);
        }
    }
    public void CheckAll()
    {
        if (!isCheck)
        {
            isCheck = true;
            boxCheck_img.enabled = true;
            TankIO.MainMenu.instand.socialManager.AddInviteIndex(fbid, name_txt.text);
        }
    }

    /// <summary>
    /// Toggles the state, keeping the checkbox and the social manager's invite selection in step.
    /// </summary>
    public void ReCheck()
    {
        if (isCheck)
        {
            isCheck = false;
            boxCheck_img.enabled = false;
            TankIO.MainMenu.instand.socialManager.RemoveInviteIndex(fbid, name_txt.text);
        }
        else
        {
            isCheck = true;
            boxCheck_img.enabled = true;
            TankIO.MainMenu.instand.socialManager.AddInviteIndex(fbid, name_txt.text);
        }
    }

    public void PressInvite()
    {
        if (FB.IsLoggedIn)
        {
            string[] recipients = new string[] { fbid };
            FB.AppRequest(TankIO.MainMenu.instand.socialManager.inviteStr, recipients, null, null, 200, null, "Tank Raid", appRequestCallback);
        }
        else
        {
            TankIO.MainMenu.instand.facebookManager.ConnectToFacebook();
        }
    }
    void appRequestCallback(IResult result)
    {
        if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.Log(result.Error);
        }
        else if (!result.Cancelled)
        {
            // fbNameArray collects the invited names, and the whole list is sent to
            // InviteFBFriend.
            fbNameArray.Add(name_txt.text);
            Debug.Log(result.RawResult);
            TankIO.GameSparksManager.Instance.InviteFBFriend(fbNameArray);
            TankIO.MainMenu.instand.socialManager.fbIDArray.Remove(fbid);
            TankIO.MainMenu.instand.socialManager.friendITem_Cs.Remove(this);
            Destroy(this.gameObject);
        }
    }
    // Update is called once per frame
    void Update () {
      
	}

    public void LoadAvatar(string fbid)
    {
        StartCoroutine(GetAvatar(fbid));
    }
    IEnumerator GetAvatar(string url)
    {
        // The argument is fetched as a URL; when the download ends, its texture becomes a sprite
        // with a centred pivot and 100 pixels per unit.
        WWW www = new WWW(url);
        yield return www;
        Rect rec = new Rect(0, 0, www.texture.width, www.texture.height);
        avatar_img.sprite = Sprite.Create(www.texture, rec, new Vector2(0.5f, 0.5f), 100.0f);
    }
}
