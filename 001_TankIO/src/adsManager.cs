/*
 * Runs the interstitial and rewarded-video ads and pays out rewards. The first instance to Start
 * becomes the static singleton, subscribes to the rewarded-video events and loads both ad kinds.
 * CallVideosADShop and CallVideosAdbox record which reward is wanted in curGetType and show the
 * video. The Rewarded event then runs GiveVideoReward, which grants that reward and resets the
 * type. The Loaded, FailedToLoad and Closed handlers enable or disable the three MainMenu video
 * buttons. The Closed handler also requests the next video.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
using TankIO;
using UnityEngine.UI;
public class adsManager : MonoBehaviour {

    public static adsManager instant = null;
    private InterstitialAd interstitial;
    public RewardBasedVideoAd rewardBasedVideo;
    public static bool isVideoADsLoaded;
    public static int GameoverCount;
	/// <summary>
	/// GiveVideoReward also handles type 3, which gives 15 coins, and type 4, which reduces a box
	/// timer. It resets the field to -1 after each payout, so a stray later reward event grants
	/// nothing.
	/// </summary>
	int curGetType;//0 get coin, 1 get gems, 2 get energy
    /// <summary>
    /// This is only overwritten when a non-negative position is passed, so a call using the default
    /// -1 keeps the previous position.
    /// </summary>
    private int curGetIdBoxPos;
    /// <summary>
    /// This flag is set when a video starts and cleared on reward or close. While it is set, both
    /// Call methods return without showing anything.
    /// </summary>
    public bool isOpenedVideo = false;
   
    // Use this for initialization
    void Start () {
        if (instant == null)
        {
            instant = this;
            // Get singleton reward based video ad reference.
            this.rewardBasedVideo = RewardBasedVideoAd.Instance;

            // Called when an ad request has successfully loaded.
            this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
            // Called when an ad request failed to load.
            this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
            // Called when an ad is shown.
            this.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
            // Called when the ad starts to play.
            this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
            // Called when the user should be rewarded for watching a video.
            this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
            // Called when the ad is closed.
            this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
            // Called when the ad click caused the user to leave the application.
            this.rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;

            RequestInterstitial();
            RequestRewardBasedVideo();
        }
        else
        {
            // Only this component is destroyed, not its GameObject, so the first instance stays
            // the single live manager.
            Destroy(this);
        }
    }


    void RequestRewardBasedVideo()
    {
        string adUnitId =
              "YOUR_REWARDED_AD_UNIT_ID";

        this.rewardBasedVideo.LoadAd(this.CreateAdRequest(), adUnitId);
    }
    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
    }
    void RequestInterstitial()
    {
        string adUnitId =
             "YOUR_INTERSTITIAL_AD_UNIT_ID";

        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(adUnitId);

        // Load the interstitial with the request.
        this.interstitial.LoadAd(this.CreateAdRequest());
    }

    public void ShowInterstitial()
    {
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
			// A fresh interstitial is loaded right after one is shown, so a later ShowInterstitial
			// call can find one ready.
			RequestInterstitial ();
        }
        else
        {
            MonoBehaviour.print("Interstitial is not ready yet");
        }
    }
	public void CallVideosADShop(int type)
	{
        Debug.Log("type" + type);
       
        if (isOpenedVideo)
            return;
        if (rewardBasedVideo.IsLoaded())
        {
            curGetType = type;
            rewardBasedVideo.Show();

        }

    }
    public void CallVideosAdbox(int type,int idBoxPos=-1)
    {
        Debug.Log("type" + type+"box:"+ idBoxPos);

        if (isOpenedVideo)
            return;
        if (rewardBasedVideo.IsLoaded())
        {
            curGetType = type;
            // Box rewards pass a position, and shop-style calls leave the stored one alone.
            if (idBoxPos >= 0)
            {
                curGetIdBoxPos = idBoxPos;
            }
            rewardBasedVideo.Show();

        }

    }
   
    private AdRequest CreateAdRequest()
    {
        // This request includes keywords, gender and birthday
        return new AdRequest.Builder()
                .AddKeyword("game")
                .SetGender(Gender.Male)
                              .SetBirthday(new DateTime(1985, 1, 1))
                              .TagForChildDirectedTreatment(false)
                              .AddExtra("color_bg", "9B30FF")
                              .Build();
    }
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        // Button 0 becomes clickable only while its fourth child is active. Buttons 1 and 2 are
        // enabled whenever a video has loaded.
        if (MainMenu.instand.videoAds_btn[0].transform.GetChild(3).gameObject.activeSelf)
        {
            MainMenu.instand.videoAds_btn[0].interactable = true;

        }
        
        MainMenu.instand.videoAds_btn[1].interactable = true;
        MainMenu.instand.videoAds_btn[2].interactable = true;
       
        MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MainMenu.instand.videoAds_btn[0].interactable = false;
        MainMenu.instand.videoAds_btn[1].interactable = false;
        MainMenu.instand.videoAds_btn[2].interactable = false;
    

        MonoBehaviour.print(
          "HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {


        MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        isOpenedVideo = true;
        MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoClosed event received");
        // Buttons follow whether a video is still loaded after closing, using the same rule for
        // button 0 as in the loaded handler.
        if (!rewardBasedVideo.IsLoaded())
        {
            MainMenu.instand.videoAds_btn[0].interactable = false;
            MainMenu.instand.videoAds_btn[1].interactable = false;
            MainMenu.instand.videoAds_btn[2].interactable = false;
        }
        else
        {
            if (MainMenu.instand.videoAds_btn[0].transform.GetChild(3).gameObject.activeSelf)
            {
                MainMenu.instand.videoAds_btn[0].interactable = true;

            }

            MainMenu.instand.videoAds_btn[1].interactable = true;
            MainMenu.instand.videoAds_btn[2].interactable = true;
        }

		// Reloading after every close lets the loaded handler enable the buttons again once the
		// next video arrives.
		RequestRewardBasedVideo();
        isOpenedVideo = false;



    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        MonoBehaviour.print(
            "HandleRewardBasedVideoRewarded event received for "
                        + amount.ToString() + " " + type);
        if (!rewardBasedVideo.IsLoaded())
        {
            MainMenu.instand.videoAds_btn[0].interactable = false;
            MainMenu.instand.videoAds_btn[1].interactable = false;
            MainMenu.instand.videoAds_btn[2].interactable = false;
        }
        isOpenedVideo = false;
        // The flag is cleared before the payout, so the reward runs as if no video were open.
        GiveVideoReward();
    }

	void GiveVideoReward(){
        Debug.Log("end with" + curGetType);

        if (curGetType == 0)
        {
            // Shop coin rewards are rate-limited to one per ten seconds. For example, after a
            // payout at time 100, a reward at 105 is ignored and one at 110 is paid.
            if ( timeoldgetcoin != 0 && Time.time< timeoldgetcoin+10)
                return;
            // Coins are only granted while the shop menu's parent is active. If it isn't, nothing
            // is paid and the ten-second timer isn't restarted.
            if (MainMenu.instand.shopMenu.transform.parent.gameObject.activeSelf)
            {
				timeoldgetcoin = Time.time;
				TankIO.GameSparksManager.Instance.ChangeCoin(30, 0);
        
            }


        }
        else if (curGetType == 1)
        {
            TankIO.GameSparksManager.Instance.ChangeGem(1, 0);
        }
        else if (curGetType == 2)
        {

            // Energy from a video is only added for users whose vip value is 0.
            if (TankIO.GameSparksManager.Instance.applicationUser.vip == 0)
                TankIO.GameSparksManager.Instance.AddEnergy(2);
        }
        else if (curGetType == 3)
        {
            TankIO.GameSparksManager.Instance.ChangeCoin(15, 0);
        }
        else if (curGetType == 4)
        {
            // This uses the box position saved by CallVideosAdbox.
            TankIO.GameSparksManager.Instance.ReduceTimeOpenBoxBattle(curGetIdBoxPos,1800, 2);
        }

        curGetType = -1;

    }
    // Update is called once per frame
    void Update () {
		
	}
    /// <summary>
    /// This holds the Time.time of the last paid shop coin reward. A value of 0 means none has been
    /// paid yet, so the ten-second limit doesn't apply.
    /// </summary>
    float timeoldgetcoin;
    private bool canGetItem;
}
