/*
 * Runs in-app purchasing for the shop through Unity IAP and passes each completed purchase to
 * GameSparksManager for server-side validation and granting. Awake registers the first instance as
 * the static singleton. Start builds the product catalogue from itemArrStr plus the promotion and
 * VIP store ids, then starts asynchronous initialization. OnInitialized stores the controller that
 * every purchase and price method needs. Purchases started through BuyProduct end in
 * ProcessPurchase or OnPurchaseFailed, and both clear the shared in-progress flag. ProcessPurchase
 * routes a product to the gem, energy, promotion, skill pack, card pack, tank pack or VIP path by
 * matching its store id against those lists in turn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using GameSparks.Core;
using GameSparks.Api.Responses;
using GameSparks.Api;
using GameSparks.Api.Requests;
using Facebook.Unity;
using TankIO;
public class ShopInit : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Set by the first ShopInit to wake; other scripts reach the shop through it.
    /// </summary>
    public static ShopInit instance;
    /// <summary>
    /// Null until OnInitialized runs; IsInitialized and the price getters test it before touching
    /// products.
    /// </summary>
    private IStoreController m_Controller;
    private static IExtensionProvider m_StoreExtensionProvider;
    /// <summary>
    /// Product ids registered as consumables. A product's index here is what ProcessPurchase
    /// branches on: indices 0 to 5 are gem packs, 14 is unlimitenergy, and the others take the
    /// non-gem branch.
    /// </summary>
    public string[] itemArrStr = new string[] {
        "com.quarito.tank.diep.io.60gem",
        "com.quarito.tank.diep.io.500gem",
        "com.quarito.tank.diep.io.960gem",
        "com.quarito.tank.diep.io.2kgem",
        "com.quarito.tank.diep.io.11kgem",
        "com.quarito.tank.diep.io.5k",
        "com.quarito.tank.diep.io.doublecoin",
        "com.quarito.tank.diep.io.doublegem",
        "com.quarito.tank.diep.io.chiplecoin",
        "com.quarito.tank.diep.io.chiplegem",
        "com.quarito.tank.diep.io.quaruplecoin",
        "com.quarito.tank.diep.io.quaruplegem",
        "com.quarito.tank.diep.io.teliotcombo",
        "com.quarito.tank.diep.io.reeplicombo",
        "com.quarito.tank.diep.io.unlimitenergy",
        "com.quarito.tank.diep.io.newplayer",
    };

    /// <summary>
    /// Gem amount for each of the first six itemArrStr ids, matched by index; for example index 1
    /// gives 430. Used for server validation, analytics and GetGemValue.
    /// </summary>
    int[] itemGemVar = new int[]
    {
        60,
        430,
        1000,
        2000,
        11000,
        5000
    };

    void Awake()
    {
        MakeSingleton();
    }

    /// <summary>
    /// The stored-controller check keeps initialization to once per component. PromotionController
    /// and VIPPurchaseController instances must already exist, because InitializePurchasing reads
    /// their id lists.
    /// </summary>
    void Start()
    {
        if (m_Controller == null)
        {
            InitializePurchasing();
        }
    }

    /// <summary>
    /// Starts a shop reward video only when one is loaded and no video is already open; otherwise
    /// the call does nothing.
    /// </summary>
    public void CallVideoAds( int type)
    {
        if (adsManager.instant.rewardBasedVideo.IsLoaded() &&  adsManager.instant.isOpenedVideo == false)
        {
            adsManager.instant.CallVideosADShop(type);
        }
    }
    /// <summary>
    /// Uses the same guard as CallVideoAds but routes to the box reward handler; idBoxPos defaults
    /// to -1 when no box position is given.
    /// </summary>
    public void CallVideosADs( int type , int idBoxPos = -1)
    {
        if (adsManager.instant.rewardBasedVideo.IsLoaded() && adsManager.instant.isOpenedVideo == false)
        {
            adsManager.instant.CallVideosAdbox(type, idBoxPos);
        }
    }
    /// <summary>
    /// Keeps the first instance; a later ShopInit neither replaces it nor destroys itself.
    /// </summary>
    void MakeSingleton()
    {
        if (instance == null)
            instance = this;
    }

    /// <summary>
    /// True only on Android when the purchasing module targets the Google Play store; set in
    /// InitializePurchasing.
    /// </summary>
    bool m_IsGooglePlayStoreSelected;
    /// <summary>
    /// Blocks a second BuyProduct(int) while one is pending; ProcessPurchase and OnPurchaseFailed
    /// clear it.
    /// </summary>
    private bool m_PurchaseInProgress;

    int curGetType = 0;

    /// <summary>
    /// Asks the Android PackageManager, through JNI on the current UnityPlayer activity, for a
    /// launch intent for bundleID. A null intent means not installed, including an intent left null
    /// after a caught exception.
    /// </summary>
    public bool IsAppInstalled(string bundleID)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager");
        Debug.Log(" ********LaunchOtherApp ");
        AndroidJavaObject launchIntent = null;
        try
        {
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
        }
        catch (Exception ex)
        {
            Debug.Log("exception" + ex.Message);
        }

        if (launchIntent == null)
            return false;
        else
            return true;
    }

    public void InitializePurchasing()
    {
        var module = StandardPurchasingModule.Instance();

        // The FakeStore supports: no-ui (always succeeding), basic ui (purchase pass/fail), and
        // developer ui (initialization, purchase, failure code setting). These correspond to
        // the FakeStoreUIMode Enum values passed into StandardPurchasingModule.useFakeStoreUIMode.
        module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;

        var builder = ConfigurationBuilder.Instance(module);


        // See IGooglePlayConfiguration.SetPublicKey() for why it is important to set
        // your key here.
        builder.Configure<IGooglePlayConfiguration>().SetPublicKey(
            "YOUR_GOOGLE_PLAY_PUBLIC_KEY");
        m_IsGooglePlayStoreSelected = Application.platform == RuntimePlatform.Android && module.androidStore == AndroidStore.GooglePlay;



        // Each fixed id is registered as a consumable whose Google Play id is the same string.
        for (int i = 0; i < itemArrStr.Length; i++)
        {
            builder.AddProduct(itemArrStr[i], ProductType.Consumable, new IDs
            {
                {itemArrStr[i],"GooglePlay"}
            });
        }




        // Promotion ids are all consumables; null entries are skipped so they never reach the
        // builder.
        List<string> listStorePromotionId = PromotionController.instance.GetListProductStoreId();
        foreach (string storeId in listStorePromotionId)
        {
            if (storeId == null) continue;
            builder.AddProduct(storeId, ProductType.Consumable);
        }

        // VIP ids containing "sub2" are registered as subscriptions, and every other VIP id as a
        // consumable.
        List<string> listStoreVipId = VIPPurchaseController.instance.GetListProductStoreId();
        foreach (string storeId in listStoreVipId)
        {
            if (storeId == null) continue;
            if (storeId.Contains("sub2")) builder.AddProduct(storeId, ProductType.Subscription);
            else builder.AddProduct(storeId, ProductType.Consumable);
        }

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    public bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_Controller != null;
    }

    /// <summary>
    /// Only the controller is kept, which is what IsInitialized checks; the extension provider
    /// passed here is not stored.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Overall Purchasing system, configured with products for this application.
        m_Controller = controller;
    }

    /// <summary>
    /// True when the store holds a receipt for storeId; the controller must be set first.
    /// </summary>
    public bool IsPurchased(string storeId)
    {
        Product product = m_Controller.products.WithID(storeId);
        if (product != null && product.hasReceipt)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Clears the in-progress flag so BuyProduct(int) can start another purchase.
    /// </summary>
    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        Debug.Log("Purchase failed: " + item.definition.id);
        Debug.Log(r);
        m_PurchaseInProgress = false;
    }
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("Billing failed to initialize!");

        switch (error)
        {
            case InitializationFailureReason.AppNotKnown:
                Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
                break;

            case InitializationFailureReason.PurchasingUnavailable:
                // Ask the user if billing is disabled in device settings.
                Debug.Log("Billing disabled!");
                break;

            case InitializationFailureReason.NoProductsAvailable:
                // Developer configuration error; check product metadata.
                Debug.Log("No products available for purchase!");
                break;
        }
    }

    /// <summary>
    /// Unlike BuyProduct(int), this path checks that the product exists and is available. It
    /// neither reads nor sets the in-progress flag.
    /// </summary>
    public void BuyProduct(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_Controller.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_Controller.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }
    /// <summary>
    /// Performs the same lookup, availability check and purchase as BuyProduct(string).
    /// </summary>
    public void BuyVipProduct(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_Controller.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_Controller.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }
    /// <summary>
    /// Buys itemArrStr[index] directly by id with no availability check; index must lie within the
    /// array.
    /// </summary>
    public void BuyProduct(int index)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // Index 14 is the unlimitenergy id; it is refused with a log when the user's
            // nextUpdateEnergy equals -10.
            if(index == 14 && GameSparksManager.Instance.applicationUser.nextUpdateEnergy == -10L)
            {
                Debug.Log("This item is unlocked");
                return;
            }
            // The flag is set before InitiatePurchase, so a repeated call returns here until the
            // store answers.
            if (m_PurchaseInProgress == true)
            {
                return;
            }
            m_PurchaseInProgress = true;
            m_Controller.InitiatePurchase(itemArrStr[index]);
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }
    /// <summary>
    /// Splits the Google receipt into signature and signed data and sends them to GameSparks for
    /// validation; the outcome is only logged.
    /// </summary>
    private void GetGooglePurchaseValid(string receipt)
    {
        GooglePurchaseData x = new GooglePurchaseData(receipt);
        new GooglePlayBuyGoodsRequest()
            .SetSignature(x.inAppDataSignature)
            .SetSignedData(x.inAppPurchaseData)
            .Send((response) =>
            {
                if (!response.HasErrors)
                {
                    Debug.Log("Successful purchase");
                }
                else
                {
                    Debug.Log("Purchase error: " + response.Errors.JSON);
                }
            });
    }

    static Action<BuyVirtualGoodResponse> akt;

    /// <summary>
    /// Index of the last gem pack handled by ProcessPurchase. TrackEventBuyGemSuccess reads it, so
    /// it must run after that purchase.
    /// </summary>
    int indexGemPurchased;
    /// <summary>
    /// Called by Unity IAP for each completed purchase. It returns Complete on every path, so the
    /// store treats the transaction as finished whichever branch handles it, or if none does.
    /// </summary>
    public UnityEngine.Purchasing.PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        Debug.Log("Purchase OK: " + e.purchasedProduct.definition.id);
        Debug.Log("$$$$$$$$$$$$$$$$Receipt: " + e.purchasedProduct.receipt);

        // Parsed once here; its signature and signed data feed every server validation call below.
        GooglePurchaseData purchaseData = new GooglePurchaseData(e.purchasedProduct.receipt);
        // Cleared before routing, so a new BuyProduct(int) is allowed even if no branch below
        // matches.
        m_PurchaseInProgress = false;
        bool buySucces = false;
        Debug.Log("vao day!!1");
        // Linear search for the purchased id among the fixed products; the first match decides the
        // branch and ends the loop.
        for (int i = 0; i < itemArrStr.Length; i++)
        {
            if (itemArrStr[i] == e.purchasedProduct.definition.id)
            {
                // For ids after the six gem packs: index 14 calls UnlimitedEnergy(2) and logs its
                // price, indices 6 to 11 delete the saved curShowType preference, and the
                // promotion panel is refreshed.
                if (i > 5)
                {
                    // Only index 14 sets buySucces on this side. Other ids past the gem packs
                    // leave it false, so they also run through the promotion lookups after the
                    // loop.
                    if (i == 14)
                    {
                        GameSparksManager.Instance.UnlimitedEnergy(2);
                        buySucces = true;
                        string eventName = "Buy Unlimit Energy";
                        decimal price = GetProductPriceNum(itemArrStr[i]);
                        string currency = GetProductPriceCurrency(itemArrStr[i]);
                        FabricTrackEvent.SendLogEventPurchase(eventName, price, currency, null);
                    }
                    if (i < 12) PlayerPrefs.DeleteKey("curShowType");
                    MainMenu.instand.initPromotion();
                }
                else
                {
                    // Gem packs go to server validation with the pack index as a string and its
                    // gem amount, so index 3 sends "3" and 2000. The index is kept for later
                    // analytics.
                    GameSparksManager.Instance.ValidatePurchaseGemOnStore(i.ToString(), purchaseData.inAppDataSignature, purchaseData.inAppPurchaseData, e.purchasedProduct.receipt, 2, itemGemVar[i]);
                    indexGemPurchased = i;
                    buySucces = true;
                }
                MainMenu.instand.SetFBAnalyticsLog(GameSparksManager.Instance.applicationUser.userID + " BUY SUCCESSFUL", e.purchasedProduct.definition.id, null);
                // Any matched fixed product turns off ads for a user who still has them.
                if (GameSparksManager.Instance.applicationUser.RemoveAds == 0)
                {
                    Debug.Log("Remove ads");
                    GameSparksManager.Instance.applicationUser.RemoveAds = 1;
                    GameSparksManager.Instance.RemoveADs();
                }


                break;
            }
        }
        // Resets the flag; the category chain below runs only when no fixed product set it.
        if (buySucces) { buySucces = false; }
        else
        {//client & server confirm

            // Tries each category in order: general promotions, skill combos, card combos, tank
            // combos, then VIP. Each lookup leaves its id at string.Empty when nothing in the list
            // matches, so the comparison fails and the next category is tried.
            List<string> listPromotionId = PromotionController.instance.GetPromotionStoreIdLst();
            string productPromotionStoreId = e.purchasedProduct.definition.id;
            string producPromotiontId = string.Empty;
            listPromotionId.ForEach(x =>
            {
                Debug.Log(x);
                if (x == productPromotionStoreId)
                {
                    producPromotiontId = x;
                }
            });
            if (String.Equals(e.purchasedProduct.definition.id, producPromotiontId, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", e.purchasedProduct.definition.id));
                // The id sent to the server is the promotion id that PromotionController maps from
                // the store id, not the store id itself.
                string promotionId = PromotionController.instance.GetPromotionIdWithType(producPromotiontId);
                GameSparksManager.Instance.ValidatePurchasePromotionPackageOnStore(promotionId, purchaseData.inAppDataSignature, purchaseData.inAppPurchaseData, e.purchasedProduct.receipt, 2, producPromotiontId);
            }
            else
            {
                List<string> listskillComboPromotionID = PromotionController.instance.GetSkillComboStoreIdLst();
                string productSkillPackStoreId = e.purchasedProduct.definition.id;
                string producSkillPackId = string.Empty;
                listskillComboPromotionID.ForEach(x =>
                {
                    if (x == productSkillPackStoreId)
                    {
                        producSkillPackId = x;
                    }
                });
                if (String.Equals(e.purchasedProduct.definition.id, producSkillPackId, StringComparison.Ordinal))
                {
                    Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", e.purchasedProduct.definition.id));
                    // Every skill pack validates under the single SkillPack.id.
                    GameSparksManager.Instance.ValidatePurchasePromotionPackageOnStore(SkillPack.id, purchaseData.inAppDataSignature, purchaseData.inAppPurchaseData, e.purchasedProduct.receipt, 2, productSkillPackStoreId);
                }
                else
                {
                    List<string> listCardComboPromotionID = PromotionController.instance.GetCardComboStoreIdLst();
                    string productCardPackStoreId = e.purchasedProduct.definition.id;
                    string producCardPackId = string.Empty;
                    listCardComboPromotionID.ForEach(x =>
                    {
                        if (x == productSkillPackStoreId)
                        {
                            producCardPackId = x;
                        }
                    });
                    if (String.Equals(e.purchasedProduct.definition.id, producCardPackId, StringComparison.Ordinal))
                    {
                        Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", e.purchasedProduct.definition.id));
                        // The card pack type looked up from the store id is what the server
                        // receives as the package id.
                        string cardComboType = PromotionController.instance.GetCardPackIdWithType(productCardPackStoreId);
                        Debug.Log(cardComboType + "<color=red>$$$$$$$$$$$$$$$$$$$$$</color>");
                        GameSparksManager.Instance.ValidatePurchasePromotionPackageOnStore(cardComboType, purchaseData.inAppDataSignature, purchaseData.inAppPurchaseData, e.purchasedProduct.receipt, 2, productSkillPackStoreId);
                    }
                    else
                    {
                        List<string> listTankPackPromotion = PromotionController.instance.GetTankComboStoreIdLst();
                        string productStoreId = e.purchasedProduct.definition.id;
                        string productId = string.Empty;
                        listTankPackPromotion.ForEach(x =>
                        {
                            if (x == productStoreId)
                            {
                                productId = x;
                            }
                        });
                        if (String.Equals(e.purchasedProduct.definition.id, productId, StringComparison.Ordinal))
                        {
                            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", e.purchasedProduct.definition.id));
                            // Every tank pack validates under the single TankPack.id.
                            GameSparksManager.Instance.ValidatePurchasePromotionPackageOnStore(TankPack.id, purchaseData.inAppDataSignature, purchaseData.inAppPurchaseData, e.purchasedProduct.receipt, 2, productStoreId);
                        }
                        else
                        {
                            List<string> listVipId = VIPPurchaseController.instance.GetListProductStoreId();
                            string productVipStoreId = e.purchasedProduct.definition.id;
                            string productVipId = string.Empty;
                            listVipId.ForEach(x =>
                            {
                                if (x == productVipStoreId)
                                {
                                    productVipId = x;
                                }
                            });
                            if (String.Equals(e.purchasedProduct.definition.id, productVipId, StringComparison.Ordinal))
                            {
                                int vipID = 0, expird = 0;
                                // The VIP lookup comes from the controller for the active scene:
                                // VIPPurchaseController in MainMenu and
                                // VIPPurchaseInGameplayController elsewhere. The expiry key joins
                                // "vip" and the id, so vip id 2 reads "vip2".
                                if (SceneManager.GetActiveScene().name == "MainMenu")
                                {
                                    vipID = VIPPurchaseController.instance.GetVipIdFromVipStoreId(productVipId);
                                    expird = VIPPurchaseController.instance.GetVipExpiryDays("vip" + vipID.ToString());
                                }
                                else
                                {
                                    vipID = VIPPurchaseInGameplayController.instance.GetVipIdFromVipStoreId(productVipId);
                                    expird = VIPPurchaseInGameplayController.instance.GetVipExpiryDays("vip" + vipID.ToString());
                                }
                                // The server receives the expiry in days and the store id, not the
                                // vip id.
                                GameSparksManager.Instance.ValidatePurchaseVIPOnStore(expird, purchaseData.inAppDataSignature, purchaseData.inAppPurchaseData, e.purchasedProduct.receipt, 2, productVipStoreId);
                            }
                        }
                    }
                }
            }
        }



        return UnityEngine.Purchasing.PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Sends the analytics event for the gem pack at indexGemPurchased with its local price,
    /// currency and gem amount; for index 2 the extra attribute reads "1000 GEMS".
    /// </summary>
    public void TrackEventBuyGemSuccess()
    {
        string eventName = "Buy Gems";
        decimal price = GetProductPriceNum(itemArrStr[indexGemPurchased]);
        string currency = GetProductPriceCurrency(itemArrStr[indexGemPurchased]);
        Dictionary<string, object> extraAttrs = new Dictionary<string, object>{
                    { "Pack Value", itemGemVar[indexGemPurchased] + " GEMS"}
                };
        FabricTrackEvent.SendLogEventPurchase(eventName, price, currency, extraAttrs);
    }

    public void GetAllProductOnStore()
    {
        if (!IsInitialized())
        {
            return;
        }
        Product[] products = m_Controller.products.all;
        foreach (var item in products)
        {
            var p = item.definition.storeSpecificId;
        }
    }

    /// <summary>
    /// Returns the localized "buy" label until purchasing is initialized, then the store's
    /// formatted price; storeProductId must be a registered product.
    /// </summary>
    public string GetProductPrice(string storeProductId)
    {
        if (!IsInitialized())
        {
            return LocalizationText.GetText("buy");
        }
        return m_Controller.products.WithID(storeProductId).metadata.localizedPriceString;
    }

    /// <summary>
    /// Returns 0 before initialization, otherwise the store's numeric local price.
    /// </summary>
    public decimal GetProductPriceNum(string storeProductId)
    {
        if (!IsInitialized())
        {
            return 0;
        }
        return m_Controller.products.WithID(storeProductId).metadata.localizedPrice;
    }

    /// <summary>
    /// Returns an empty string before initialization, otherwise the store's ISO currency code.
    /// </summary>
    public string GetProductPriceCurrency(string storeProductId)
    {
        if (!IsInitialized())
        {
            return string.Empty;
        }
        return m_Controller.products.WithID(storeProductId).metadata.isoCurrencyCode;
    }

    /// <summary>
    /// There is no bounds check, and only indices 0 to 5 exist.
    /// </summary>
    public int GetGemValue(int gemIndex)
    {
        return itemGemVar[gemIndex];
    }
}
