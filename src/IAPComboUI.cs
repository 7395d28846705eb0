/*
 * Runs a coin shop screen. On Start it initialises the IAP plugin and requests data for three coin
 * packs; when that callback fires it either opens the purchase panel or shows a status message.
 * Each purchase button shows a timed loader and starts a consumable purchase, and a successful
 * result credits the matching coin amount through DataManager and refreshes the on-screen
 * counters. Another button plays a video ad unless isVideoShown is set. Other code can poll
 * requestComplete and retrieveProducts through the static instance, which is assigned in Start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class IAPComboUI : MonoBehaviourGUI
{
    /// <summary>
    /// Assigned in Start, so it stays null until this component's first Start has run.
    /// </summary>
    public static IAPComboUI instance;
    public GameObject IAPPanel;
    public GameObject loader;

    public tk2dTextMesh msgText;
    public tk2dTextMesh loaderText;

    /// <summary>
    /// productsReceived becomes true only when the callback delivers a non-null list, while
    /// requestingProducts turns false whenever the callback runs, whatever its result.
    /// </summary>
    private bool productsReceived = false;
    private bool requestingProducts = true;

    List<IAPProduct> _products;

    /// <summary>
    /// When true, WatchVideoAd shows a "no promotion" message instead of playing an ad; nothing in
    /// this class sets it.
    /// </summary>
    public static bool isVideoShown = false;

    // product identifiers for all supported stores
    static string[] androidSkus = new string[]
	{
        "10000_coins_purchase", "25000_coins_purchase", "50000_coins_purchase"
	};

    static string[] iosProductIds = new string[]
	{
		"10000_coins_purchase", "25000_coins_purchase", "50000_coins_purchase"
	};

    void Start()
    {
        instance = this;
        InitialRequest();
    }

    /// <summary>
    /// The message is reset only while the panel is hidden, so re-enabling after products have
    /// loaded leaves the open panel alone.
    /// </summary>
    void OnEnable()
    {
        if (false == IAPPanel.activeSelf)
        {
            msgText.text = "Loading...";
        }
    }

    void InitialRequest()
    {
        var key = "your public key from the Android developer portal here";
        key = "YOUR_ANDROID_PUBLIC_KEY";
        IAP.init(key);
        // grab our product data which hooks back in to verify that the IAP system is working
        IAP.requestProductData(iosProductIds, androidSkus, productList =>
        {
            LogManager.DebugMessage("Product list received ");
            Utils.logObject(productList);
            // This is cleared before the null check, so requestComplete returns true even when no
            // products arrived.
            requestingProducts = false;
            if (null != productList)
            {
                productsReceived = true;
                _products = productList;
                
            }
            else
            {
               productsReceived = false;
            }

            checkNetworkReachability();
        });

      
    }


    void checkNetworkReachability()
    {
        // Every branch below overwrites this "Loading..." text.
        resetValues();
       
        // Network state is read when the callback runs, and the no-connection check comes before
        // the missing-products check, so an offline device always sees "No Net Connection." even
        // when the list is null.
        if (productsReceived && Application.internetReachability != NetworkReachability.NotReachable)
        {
            msgText.text = string.Empty;
            IAPPanel.SetActive(true);
            iapManager.instance.checkForDetails();
        
        }
        else if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            msgText.text = "No Net Connection.";
        }
        else if (false == productsReceived)
        {
            msgText.text = "Product Not Available.";
        }
        else
        {
            msgText.text = "Slow Net Connection, Try Again Latter.";
        }

       
    }

    void resetValues()
    {
        msgText.text = "Loading...";
    }

    public bool requestComplete()
    {
        return (false == requestingProducts);
    }

    /// <summary>
    /// Returns null until the product callback has stored a non-null list.
    /// </summary>
    public List<IAPProduct> retrieveProducts()
    {
        if (null != _products)
        {
            return _products;
        }
        return null;
    }

    public void OnBack()
    {
        Application.LoadLevelAsync(0);
    }

    /// <summary>
    /// Maps the id to coins by its position in androidSkus, so "25000_coins_purchase" matches index
    /// 1 and adds 25000 to the stored total. An unmatched id adds 0 but still rewrites the total
    /// and refreshes the display.
    /// </summary>
    public static void purchasedProduct(string productId)
    {
        int coins = 0;

        if (productId.Equals(androidSkus[0]))
        {
            coins = 10000;
        }
        else if (productId.Equals(androidSkus[1]))
        {
            coins = 25000;
        }
        else if (productId.Equals(androidSkus[2]))
        {
            coins = 50000;
        }
        int totalCoin = DataManager.getTotalCoins();
        DataManager.updateTotalCoins(totalCoin + coins);
        // Reads the total back from DataManager rather than reusing the sum computed above.
        UiManager.instance.coinsDisplay.text = string.Empty + DataManager.getTotalCoins();
        // The upgrade panel may not exist; Unity's object truth test is also false for a destroyed
        // instance.
        if (UpgradePanelHandler.instance)
        {
            UpgradePanelHandler.instance.DisplayCoins();
        }
        
    }
   
    public void purchaseProduct_1()
    {
        DisplayLoader();
        string productId = androidSkus[0]; 
        // This callback does not hide the loader; it closes only through the timeout chain or
        // OnApplicationPause.
        IAP.purchaseConsumableProduct(productId, didSucceed =>
        {
            LogManager.DebugMessage("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
                purchasedProduct(productId);
        });

    }

    public void purchaseProduct_2()
    {
        DisplayLoader();
        string productId = androidSkus[1];
        IAP.purchaseConsumableProduct(productId, didSucceed =>
        {
            LogManager.DebugMessage("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
                purchasedProduct(productId);
        });
    }

    public void purchaseProduct_3()
    {
        DisplayLoader();
        string productId = androidSkus[2];
        IAP.purchaseConsumableProduct(productId, didSucceed =>
        {
            LogManager.DebugMessage("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
                purchasedProduct(productId);
        });
    }

    public void WatchVideoAd()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            UiManager.instance.ShowMessageBoxWithMessage("Connection Error.\nCheck Your Internet\nConnection and\nTry Again Later.");
            return;
        }
        if (isVideoShown)
        {
            UiManager.instance.ShowMessageBoxWithMessage("No promotion is available.\nTry after some time.");
        }
        else
        {
            UiManager.instance.IsVideoAdShownFromShop = true;
            AdColonyConFig.instance.PlayAdColonyVideo();
        }
    }

    /// <summary>
    /// With a network, the loader shows "Loading..." for 12 s, then a connection message for 3 s,
    /// then hides, 15 s in all. Offline, the message shows at once and hides after 3 s, and
    /// HideLoader cancels the pending 12 s call.
    /// </summary>
    void DisplayLoader()
    {
        loaderText.text = "   Loading...";
        loader.SetActive(true);
        Invoke("RemoveAfterSomeTime", 12f);

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            loaderText.text = "Check Your\nInternet Connection\nAnd\nTry Later";
            Invoke("HideLoader", 3f);
        }
    }

    void RemoveAfterSomeTime()
    {
        loaderText.text = "Check Your\nInternet Connection\nAnd\nTry Later";
        Invoke("HideLoader", 3f);
    }

    void HideLoader()
    {
        loader.SetActive(false);
        CancelInvoke("RemoveAfterSomeTime");
    }

    /// <summary>
    /// Unity calls this on both pause and resume, so either one closes an open loader and cancels
    /// its pending timeout.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (loader.activeSelf)
        {
            HideLoader();
        }
    }

}
