using UnityEngine;
using System.Collections;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Collections.Specialized;
using System;

//Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public partial class IAPManager : MonoBehaviour, IStoreListener
{
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    // Product identifiers for all products capable of being purchased: 
    // "convenience" general identifiers for use with Purchasing, and their store-specific identifier 
    // counterparts for use with and outside of Unity Purchasing. Define store-specific identifiers 
    // also on each platform's publisher dashboard (iTunes Connect, Google Play Developer Console, etc.)
    #region Product Identifiers

    //Pause Screen - second chance
    private static string kProductIDSecondChance = "second_chance";
    //Game Over - remove ads continue
    private static string kProductIDSecondChanceAds = "second_chance_ads";
    //Team Selection - unlock all
    private static string kProductIDTeamUnlock = "ts_teamunlock";
    //Team Selection - double payout
    private static string kProductIDDoubler = "ts_doubler";
    //Shop - multiple coin bundles

    private static string kProductIDGloveOfCoins = "ts_coins1";
    private static string kProductIDBootOfCoins = "ts_coins2";
    private static string kProductIDTrophyOfCoins = "ts_coins3";
    private static string kProductIDGoalOfCoins = "ts_coins4";

    //These are the Google Play / Apple store IDs

    #region Apple product names
    private static string kProductNameAppleConsumable       = "second_chance";
    private static string kProductNameAppleNonConsumable    = "second_chance_ads";
    private static string kProductNameAppleUnlock           = "ts_teamunlock";
    private static string kProductNameAppleDoubler          = "ts_doubler";

    #region iOS coin bundles
    private static string kProductNameAppleGloveOfCoins     = "ts_coins1";
    private static string kProductNameAppleBootOfCoins      = "ts_coins2";
    private static string kProductNameAppleTrophyOfCoins    = "ts_coins3";
    private static string kProductNameAppleGoalOfCoins      = "ts_coins4";
    #endregion

    #endregion

    #region Google Play product names
    private static string kProductNameGooglePlayConsumable      = "second_chance";
    private static string kProductNameGooglePlayNonConsumable   = "second_chance_ads";
    private static string kProductNameGooglePlayUnlock          = "ts_teamunlock";
    private static string kProductNameGooglePlayDoubler         = "ts_doubler";

    #region Android coins bundles
    private static string kProductNameGooglePlayGloveOfCoins    = "ts_coins1";
    private static string kProductNameGooglePlayBootOfCoins     = "ts_coins2";
    private static string kProductNameGooglePlayTrophyOfCoins   = "ts_coins3";
    private static string kProductNameGooglePlayGoalOfCoins     = "ts_coins4";
    #endregion
    #endregion

    #endregion

    public TeamSelect ts;
    public UpdateBackgroundColours shopPage;
    public GameManager gm;
    public CountdownTimer timer;
    public MenuScreen menuScreen;

    public int gloveOfCoin;
    public int bootOfCoin;
    public int trophyOfCoin;
    public int goalOfCoin;

    public AudioClip successSound, failSound;
    public Text symbol;
    public Text allTeamsCost, doublerCost;
    public Text gloveOfCoinsCost;
    public Text bootOfCoinsCost;
    public Text trophyOfCoinsCost;
    public Text goalOfCoinsCost;

    public Text test;

    public ExplosionForce2D coinExplosion;

    static Action<Boolean> adg;


    #region Save file recursive delete
    public static void DeleteDirectory(string target_dir)
    {
        string[] files = System.IO.Directory.GetFiles(target_dir);
        string[] dirs = System.IO.Directory.GetDirectories(target_dir);

        foreach (string file in files)
        {
            System.IO.File.SetAttributes(file, System.IO.FileAttributes.Normal);
            System.IO.File.Delete(file);
        }

        foreach (string dir in dirs)
        {
            DeleteDirectory(dir);
        }

        System.IO.Directory.Delete(target_dir, false);
    }
    #endregion

    Dictionary<string, string> SKULib;

    void Start()
    {
        SKULib = new Dictionary<string, string> {};

        string[] _gPlay_currency = { kProductNameGooglePlayConsumable, kProductNameGooglePlayNonConsumable, kProductNameGooglePlayUnlock, kProductNameGooglePlayDoubler, kProductNameGooglePlayGloveOfCoins,
					kProductNameGooglePlayBootOfCoins, kProductNameGooglePlayTrophyOfCoins, kProductNameGooglePlayGoalOfCoins };
        string[] _gPlay_subscription = {};
        
        foreach (var _gPlay_sku in _gPlay_currency) SKULib.Add(_gPlay_sku, _gPlay_sku);

        InitializePurchasing();
    }

    public void LogSuccessOrderedDictionary(OrderedDictionary skus)
    {
        Debug.Log("Ixty Unity Plugin - LogSuccessOrderedDictionary: " + skus.Count);
        foreach (DictionaryEntry _pair in skus) SKULib.Add(_pair.Key.ToString(), _pair.Value.ToString()); 
        
        InitializePurchasing();
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
            return;

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(kProductIDSecondChance, ProductType.Consumable, new IDs
        {
            { kProductNameAppleConsumable, AppleAppStore.Name }, { kProductNameGooglePlayConsumable, GooglePlay.Name }
        });

        builder.AddProduct(kProductIDGloveOfCoins, ProductType.Consumable, new IDs
        {
            { kProductNameAppleGloveOfCoins, AppleAppStore.Name }, { kProductNameGooglePlayGloveOfCoins, GooglePlay.Name }
        });

        builder.AddProduct(kProductIDBootOfCoins, ProductType.Consumable, new IDs
        {
            { kProductNameAppleBootOfCoins, AppleAppStore.Name }, { kProductNameGooglePlayBootOfCoins, GooglePlay.Name }
        });

        builder.AddProduct(kProductIDTrophyOfCoins, ProductType.Consumable, new IDs
        {
            { kProductNameAppleTrophyOfCoins, AppleAppStore.Name }, { kProductNameGooglePlayTrophyOfCoins, GooglePlay.Name }
        });

        builder.AddProduct(kProductIDGoalOfCoins, ProductType.Consumable, new IDs
        {
            { kProductNameAppleGoalOfCoins, AppleAppStore.Name }, { kProductNameGooglePlayGoalOfCoins, GooglePlay.Name }
        });

        builder.AddProduct(kProductIDSecondChanceAds, ProductType.NonConsumable, new IDs
        {
            { kProductNameAppleNonConsumable, AppleAppStore.Name }, { kProductNameGooglePlayNonConsumable, GooglePlay.Name }
        });

        builder.AddProduct(kProductIDDoubler, ProductType.NonConsumable, new IDs
        {
            { kProductNameAppleDoubler, AppleAppStore.Name }, { kProductNameGooglePlayDoubler, GooglePlay.Name }
        });

        builder.AddProduct(kProductIDTeamUnlock, ProductType.NonConsumable, new IDs
        {
            { kProductNameAppleUnlock, AppleAppStore.Name }, { kProductNameGooglePlayUnlock, GooglePlay.Name }
        });

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    //-- Purchase Calls --//

    public void BuyPlayOn()
    {
        timer.StopTimer();

        if (AdManager.allowAds == true)
        {
            BuySecondChanceAds();
        }
        else
        {
            BuySecondChance();
        }
    }

    private void BuySecondChance()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDSecondChance);
    }

    private void BuySecondChanceAds()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDSecondChanceAds);
    }

    public void BuyTeamUnlock()
    {
        // code for unlocking all teams
        BuyProductID(kProductIDTeamUnlock);
    }

    public void BuyDoubler()
    {
        // code for unlocking double payout
        BuyProductID(kProductIDDoubler);
    }

    public void BuyGloveOfCoins()
    {
        // code for buying glove of coins
        BuyProductID(kProductIDGloveOfCoins);
    }

    public void BuyBootOfCoins()
    {
        // code for boot of coins
        BuyProductID(kProductIDBootOfCoins);
    }

    public void BuyTrophyOfCoins()
    {
        // code for trophy of coins
        BuyProductID(kProductIDTrophyOfCoins);
    }

    public void BuyGoalOfCoins()
    {
        // code for goal of coins
        BuyProductID(kProductIDGoalOfCoins);
    }

    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            SoundManager.instance.PlaySingle(failSound);
            return;
        }

        Spinner.ShowSpinner();

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            IAppleExtensions _extension = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            _extension.RestoreTransactions((result) =>
            {
                Spinner.HideSpinner();
            });
        }
        else
        {
            // Otherwise ... We are not running on an Apple device. No work is necessary to restore purchases.
            Spinner.HideSpinner();
        }
    } 
   


    //-- IStoreListener --//

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

        //Update prices of buy buttons based on where app is being hosted
        symbol.text = m_StoreController.products.WithID(kProductIDSecondChance).metadata.localizedPriceString.Substring(0, 1);
        allTeamsCost.text = m_StoreController.products.WithID(kProductIDTeamUnlock).metadata.localizedPriceString;
        doublerCost.text = m_StoreController.products.WithID(kProductIDDoubler).metadata.localizedPriceString;

        gloveOfCoinsCost.text = m_StoreController.products.WithID(kProductIDGloveOfCoins).metadata.localizedPriceString;
        bootOfCoinsCost.text = m_StoreController.products.WithID(kProductIDBootOfCoins).metadata.localizedPriceString;
        trophyOfCoinsCost.text = m_StoreController.products.WithID(kProductIDTrophyOfCoins).metadata.localizedPriceString;
        goalOfCoinsCost.text = m_StoreController.products.WithID(kProductIDGoalOfCoins).metadata.localizedPriceString;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Spinner.HideSpinner();
        timer.ResetTimer();
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A consumable product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDSecondChance, StringComparison.Ordinal))
        {
            if (shopPage.enabled)
                SoundManager.instance.PlaySingle(successSound);

            if (SceneManager.GetSceneByName("Game Scene").isLoaded == true)
                timer.PlayOn();
        }

        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDGloveOfCoins, StringComparison.Ordinal))
        {
            if (shopPage.enabled)
                SoundManager.instance.PlaySingle(successSound);

            IncreaseCoinAmount(gloveOfCoin);
        }

        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDBootOfCoins, StringComparison.Ordinal))
        {
            if (shopPage.enabled)
                SoundManager.instance.PlaySingle(successSound);

            IncreaseCoinAmount(bootOfCoin);
        }

        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDTrophyOfCoins, StringComparison.Ordinal))
        {
            if (shopPage.enabled)
                SoundManager.instance.PlaySingle(successSound);

            IncreaseCoinAmount(trophyOfCoin);
        }

        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDGoalOfCoins, StringComparison.Ordinal))
        {
            if (shopPage.enabled)
                SoundManager.instance.PlaySingle(successSound);

            IncreaseCoinAmount(goalOfCoin);
        }

        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDSecondChanceAds, StringComparison.Ordinal))
        {
            if (shopPage.enabled)
                SoundManager.instance.PlaySingle(successSound);

            AdManager.removeAds();

            if (SceneManager.GetSceneByName("Game Scene").isLoaded == true)
                timer.PlayOn();
        }

        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDDoubler, StringComparison.Ordinal))
        {
            if (shopPage.enabled)
                SoundManager.instance.PlaySingle(successSound);

            menuScreen.EnableDoubler();
        }

        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDTeamUnlock, StringComparison.Ordinal))
        {
            if (shopPage.enabled)
                SoundManager.instance.PlaySingle(successSound);

            ts.UnlockAll();
            ts.HideUnlockAllTeams();
        }

        // Or ... an unknown product has been purchased by this user. Fill in additional products here ...
        else
        {
            Spinner.HideSpinner();
            if (shopPage.enabled)
                SoundManager.instance.PlaySingle(failSound);

            if (timer != null)
                timer.ResetTimer();

            return PurchaseProcessingResult.Complete;
        }
        Spinner.HideSpinner();
        return PurchaseProcessingResult.Complete;
    }

    private void IncreaseCoinAmount(int coinValue)
    {
        int _currentAmount = int.Parse(PersistedData.GetData("CurrentCoins"));
        int _targetAmount = coinValue + _currentAmount;
        coinExplosion.ExplodeBegin(_currentAmount, _targetAmount);
        StatTracker.saveValue("CurrentCoins", _targetAmount.ToString());
    }

    // Time in Milliseconds from Jan 1 1970, independent of timezones.
    public long UnixTimeNow() {
        System.TimeSpan UnixTime = (System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0));
        return (long)UnixTime.TotalMilliseconds;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Spinner.HideSpinner();
        if (shopPage.enabled)
            SoundManager.instance.PlaySingle(failSound);
        timer.ResetTimer();
    }

    private void OnApplicationQuit()
    {
        Ixty.LogSessionEnd();
    }
}
