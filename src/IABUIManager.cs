/*
 * Runs the shop's coin purchases and rewarded video. Awake stores the singleton and initializes
 * Prime31's GoogleIAB. Each purchaseProduct_N shows a loader and requests one Android SKU. The
 * loader times itself out through named Invokes.
 */
using UnityEngine;
using Prime31;

public class IABUIManager : MonoBehaviourGUI
{
    public static IABUIManager instance;

    public GameObject IAPPanel, loader;
    public tk2dTextMesh msgText, loaderText;

    void  Awake (){
        instance = this;
        InitialRequest ();
    }
    void  OnEnable (){

    }
    
    /// <summary>
    /// GoogleIAB.init must run before any purchase call, and Awake guarantees this.
    /// </summary>
    void  InitialRequest (){
        //This is base 64 encoded - it is not all ascii
        string key = "your public key from the Android developer portal here";
        key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
        GoogleIAB.init( key );
    }

    #region android

        /// <summary>
        /// purchaseProduct_1 to _3 use indices 0 to 2.
        /// </summary>
        static string[] androidSkus = new string[]{ "10000_coin_purchase", "25000_coin_purchase", "50000_coin_purchase" };
        static string[] iosProductIds = new string[]{ "10000_coins_purchase", "25000_coins_purchase", "50000_coins_purchase" };

        public void purchaseProduct_1(){
            DisplayLoader();
                string sku = androidSkus[0];
                GoogleIAB.purchaseProduct( sku );
        }

        public void purchaseProduct_2(){
            DisplayLoader();
                string sku = androidSkus[1];
                GoogleIAB.purchaseProduct( sku );
        }

        public void purchaseProduct_3(){
            DisplayLoader();
                string sku = androidSkus[2];
                GoogleIAB.purchaseProduct( sku );
        }
            
    #endregion

    

    /// <summary>
    /// Static, so the flag is shared across instances. When true, it blocks the video and shows the
    /// no-promotion message.
    /// </summary>
    public static bool isVideoShown;

    public void  WatchVideoAd (){
        if(Application.internetReachability == NetworkReachability.NotReachable) {
            UiManager.instance.ShowMessageBoxWithMessage("Connection Error.\nCheck Your Internet\nConnection and\nTry Again Later.");
            return;
        }
        if(isVideoShown) {
            UiManager.instance.ShowMessageBoxWithMessage("No promotion is available.\nTry after some time.");
        } else {
            // Marks the shop as the source of the video before playback starts.
            UiManager.instance.IsVideoAdShownFromShop = true;
            AdColonyConFig.instance.PlayAdColonyVideo();
        }
    }

    #region Loader Methods

    void  DisplayLoader (){
        loaderText.text = "   Loading...";
        loader.SetActive(true);
        // Fallback timeout: after 12 s the text switches to the connection message and the loader
        // hides 3 s later.
        Invoke("RemoveAfterSomeTime", 12);

        // When offline, the message shows at once and the loader hides after 3 s. HideLoader then
        // cancels the 12 s timer.
        if(Application.internetReachability == NetworkReachability.NotReachable) {
            loaderText.text = "Check Your\nInternet Connection\nAnd\nTry Later";
            Invoke("HideLoader", 3);
        }

    }

    void  RemoveAfterSomeTime (){
        loaderText.text = "Check Your\nInternet Connection\nAnd\nTry Later";
        Invoke("HideLoader", 3);
    }

    /// <summary>
    /// Cancelling RemoveAfterSomeTime stops an old timer from reopening the message flow after the
    /// loader closes.
    /// </summary>
    void  HideLoader (){
        loader.SetActive(false);
        CancelInvoke("RemoveAfterSomeTime");
    }

    /// <summary>
    /// pauseStatus is ignored, so both pausing and resuming hide an open loader.
    /// </summary>
    void  OnApplicationPause ( bool  pauseStatus   ){
        if(loader.activeSelf)
            HideLoader ();
    }

    #endregion
}
