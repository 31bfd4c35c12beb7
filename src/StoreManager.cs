/*
 * Drives the in-app store screen. It shows coin and gem balances, converts coins to gems locally,
 * and talks to the store plugin through static EasyStoreKit events. Each entry in identifiers
 * pairs a store product id with the coins and gems it grants. ProductsLoaded builds one grid item
 * per matching product plus a Restore item, and TransactionPurchased credits the wallet from the
 * same table. One product id is treated as the coin doubler rather than a currency pack, and its
 * grid item is kept so later purchase or restore callbacks can mark it as bought.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// One row of the inspector table: a store product id and the coins and gems granted when that id
/// is bought.
/// </summary>
[Serializable]
public class IdentifierCoinsGems
{
    public string productIdentifier;
    public int coinsEarned;
    public int gemsEarned;
}

[Serializable]
public class StoreManager : MonoBehaviour
{
    public UILabel coinLabel;
    public UILabel gemLabel;

    public int gemCostInCoins;
    public UILabel coinToGemDescLabel;

    public GameObject alertPanelObject;
    public UILabel alertMessageLabel;
    public UILabel alertDismissButtonLabel;

    public GameObject loadingPanelObject;
    public UILabel loadingLabel;

    public GameObject gridRoot;
    public GameObject gridItemPrefab;

    public IdentifierCoinsGems[] identifiers;

    PlayerStats playerStats;
    /// <summary>
    /// Set by ProductsLoaded only when the coin doubler product is returned. The purchase and
    /// restore callbacks write to its cost label.
    /// </summary>
    StoreGridItem coinDoublerItemScript;
    string coinDoublerIdentifier = "com.zendatro.skyRush.coinDoubler";

    public virtual void  Start ()
    {
        playerStats = (PlayerStats)FindObjectOfType(typeof(PlayerStats));
        // With gemCostInCoins at 100, the label ends with "100 coins = 1 gem".
        coinToGemDescLabel.text = string.Format("Convert your coins to gems. {0} coins = 1 gem", gemCostInCoins);
        DismissAlert();
        // The dots coroutine runs while this component is active, whether or not the loading panel
        // is visible.
        StartCoroutine(UpdateLoadingMessage());
        ShowAlert("We are working on getting the Store up and running.\nPlease wait for the next update!", "OK");
    }
    
    public virtual void  Update ()
    {
        coinLabel.text = string.Format("{0}", playerStats.wallet.GetCoins());
        gemLabel.text = string.Format("{0}", playerStats.wallet.GetGems());
    }
    
    public virtual void  OnDestroy ()
    {
        Debug.Log("StoreManager destroyed. Removing event listeners.");
        // Unsubscribing on destroy stops the static plugin events from calling into a destroyed
        // manager. Removing a handler that was never added is a no-op for C# events.
        RemoveStoreKitEvents();
    }
    
    IEnumerator UpdateLoadingMessage ()
    {
        // Appends a dot every half second and resets once the text is longer than 10 characters.
        // "Loading" has 7, so it grows to "Loading...." at 11 and then restarts.
        while (true) {
            loadingLabel.text = loadingLabel.text + ".";
            if (loadingLabel.text.Length > 10) {
                loadingLabel.text = "Loading";
            }
            yield return new WaitForSeconds(0.5f);
        }
    }
    
    /// <summary>
    /// Each handler is added with +=, so calling this twice without RemoveStoreKitEvents would
    /// deliver every callback twice.
    /// </summary>
    void  ConfigureStoreKitEvents ()
    {
        EasyStoreKit.productsLoadedEvent += ProductsLoaded;
        EasyStoreKit.transactionPurchasedEvent += TransactionPurchased;
        EasyStoreKit.transactionFailedEvent += TransactionFailed;
        EasyStoreKit.transactionRestoredEvent += TransactionRestored;
        EasyStoreKit.transactionCancelledEvent += TransactionCancelled;
        EasyStoreKit.restoreCompletedEvent += RestoreCompleted;
        EasyStoreKit.restoreFailedEvent += RestoreFailed;
    }
    
    void  RemoveStoreKitEvents ()
    {
        EasyStoreKit.productsLoadedEvent -= ProductsLoaded;
        EasyStoreKit.transactionPurchasedEvent -= TransactionPurchased;
        EasyStoreKit.transactionFailedEvent -= TransactionFailed;
        EasyStoreKit.transactionRestoredEvent -= TransactionRestored;
        EasyStoreKit.transactionCancelledEvent -= TransactionCancelled;
        EasyStoreKit.restoreCompletedEvent -= RestoreCompleted;
        EasyStoreKit.restoreFailedEvent -= RestoreFailed;
    }
    
    void  ConfigureStoreKitIdentifiers ()
    {
        // Copies the product ids in table order into the plain string array the plugin takes.
        string[] identifiersToRequest = new string[identifiers.Length];
        int i = 0;
        foreach (IdentifierCoinsGems identifier in identifiers) {
            identifiersToRequest[i] = identifier.productIdentifier;
            ++i;
        }

        Debug.Log("Number of Identifiers requested: " + identifiersToRequest.Length);
        Debug.Log("Identifiers requested:\n");
        foreach (string ident in identifiersToRequest) {
            Debug.Log(ident + "\n");
        }
        
        // pass the requested identifiers to EasyStoreKit
        EasyStoreKit.AssignIdentifiers(identifiersToRequest);
    }

    void  LoadProducts ()
    {
        // Checks reachability first, then whether payments are allowed. Only then does it show the
        // loading panel and start the request, whose result arrives through the products-loaded
        // event.
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            if (EasyStoreKit.CanMakePayments()) {
                ShowLoadingPanel();
                EasyStoreKit.LoadProducts();
            } else {
                ShowAlert("Application is not allowed to make payments!", "OK");
            }
        } else {
            ShowAlert("No internet connection available!", "OK");
        }
    }
    
    public virtual void  UserBuyProduct (string productIdentifier)
    {
        ShowLoadingPanel();
        // Quantity is fixed at 1. The loading panel stays up until a purchased, failed or
        // cancelled callback dismisses it.
        EasyStoreKit.BuyProductWithIdentifier(productIdentifier, 1);
    }
    
    public virtual void  UserRestoreProducts ()
    {
        ShowLoadingPanel();
        // TransactionRestored does not close the panel. RestoreCompleted or RestoreFailed do.
        EasyStoreKit.RestoreProducts();
    }
    
    /// <summary>
    /// Linear search that returns the first matching position. It returns -1 when no product has
    /// that id or the array is empty.
    /// </summary>
    int IndexOfIdentifierIn (string identifier, StoreKitProduct[] products)
    {
        int index = -1;
        int i = 0;
        foreach (StoreKitProduct product in products) {
            if (product.identifier == identifier) {
                index = i;
                break;
            }
            i++;
        }
        return index;
    }
    
    public virtual void  ProductsLoaded (StoreKitProduct[] products)
    {
        DismissLoadingPanel();

        GameObject gridItemObject = null;
        StoreGridItem gridItemScript = null;
        // Iterates the inspector table, not the returned products. Grid order therefore follows
        // the table, and a product missing from either side gets no item.
        foreach (IdentifierCoinsGems identifier in identifiers) {
            int index = IndexOfIdentifierIn(identifier.productIdentifier, products);
            if (index >= 0) {
                StoreKitProduct product = products[index];
                gridItemObject = NGUITools.AddChild(gridRoot, gridItemPrefab);
                gridItemScript = (StoreGridItem)gridItemObject.GetComponent(typeof(StoreGridItem));
                // The shown price is the currency symbol and local price joined with no separator.
                gridItemScript.costLabel.text = product.priceSymbol + product.localPrice;
                gridItemScript.titleLabel.text = product.localizedTitle;
                gridItemScript.descriptionLabel.text = product.localizedDescription;
                gridItemScript.productIdentifier = product.identifier;
                // If the doubler is already owned, its item shows Purchased instead of a price.
                if (identifier.productIdentifier == coinDoublerIdentifier) {
                    coinDoublerItemScript = gridItemScript;
                    if (playerStats.powerDurations.HasCoinDoubler()) {
                        coinDoublerItemScript.costLabel.text = "Purchased";
                    }
                }
            }
        }
        
        // Add Restore Purchases button
        gridItemObject = NGUITools.AddChild(gridRoot, gridItemPrefab);
        gridItemScript = (StoreGridItem)gridItemObject.GetComponent(typeof(StoreGridItem));
        gridItemScript.costLabel.text = "Restore";
        gridItemScript.titleLabel.text = "Restore";
        gridItemScript.descriptionLabel.text = "Restore purchased products";
        // The Restore item carries a null productIdentifier, unlike the product items.
        gridItemScript.productIdentifier = null;

        UIGrid grid = (UIGrid)gridRoot.GetComponent(typeof(UIGrid));
        // Lays out the children just added under gridRoot.
        grid.Reposition();
    }
    
    public virtual void  TransactionPurchased (string productIdentifier)
    {
        DismissLoadingPanel();
        Debug.Log("Purchased " + productIdentifier);
        // The doubler unlocks a power instead of adding currency. coinDoublerItemScript must
        // already have been set by ProductsLoaded when this runs.
        if (productIdentifier == coinDoublerIdentifier) {
            playerStats.powerDurations.ActivateCoinDoublerAndSave();
            coinDoublerItemScript.costLabel.text = "Purchased";
            ShowAlert("Coin doubler unlocked!", "Nice!");
        } else {
            // Credits the first table entry whose id matches. An unknown id credits nothing and
            // shows no alert, although the loading panel has already been closed.
            foreach (IdentifierCoinsGems identifier in identifiers) {
                if (identifier.productIdentifier == productIdentifier) {
                    playerStats.wallet.AddCoinsAndSave(identifier.coinsEarned);
                    playerStats.wallet.AddGemsAndSave(identifier.gemsEarned);
                    ShowAlert(string.Format("Wow!\nYou now have {0} coins and {1} gems.\nGo grab some upgrades!", playerStats.wallet.GetCoins(), playerStats.wallet.GetGems()), "Sweet!");
                    break;
                }
            }
        }
    }
    
    public virtual void  TransactionFailed (string productIdentifier, string errorMessage)
    {
        DismissLoadingPanel();
        Debug.Log(errorMessage + " " + productIdentifier);
        ShowAlert(errorMessage, "OK");
    }

    /// <summary>
    /// Only the coin doubler is acted on when restored. Any other restored id is only logged.
    /// </summary>
    public virtual void  TransactionRestored (string productIdentifier)
    {
        Debug.Log("Restored " + productIdentifier);
        if (productIdentifier == coinDoublerIdentifier) {
            playerStats.powerDurations.ActivateCoinDoublerAndSave();
            coinDoublerItemScript.costLabel.text = "Purchased";
            ShowAlert("Coin doubler unlocked!", "Nice!");
        }
    }
    
    public virtual void  TransactionCancelled (string productIdentifier)
    {
        DismissLoadingPanel();
    }
    
    public virtual void  RestoreCompleted ()
    {
        DismissLoadingPanel();
    }
    
    public virtual void  RestoreFailed (string errorMessage)
    {
        DismissLoadingPanel();
        Debug.Log("RestoreFailed: " + errorMessage);
        ShowAlert(errorMessage, "OK");
    }
    
    void  ShowAlert (string message, string dismissButtonText)
    {
        alertMessageLabel.text = message;
        alertDismissButtonLabel.text = dismissButtonText;
        alertPanelObject.SetActive(true);
    }
    
    void  DismissAlert ()
    {
        alertPanelObject.SetActive(false);
    }
    
    void  ShowLoadingPanel ()
    {
        loadingPanelObject.SetActive(true);
    }
    
    void  DismissLoadingPanel ()
    {
        loadingPanelObject.SetActive(false);
    }
    
    public virtual void  BackButtonAction ()
    {
        SceneLoadHelper.LoadMainMenu();
    }
    
    public virtual void  ConvertCoinsToGemAction ()
    {
        // Spends gemCostInCoins for exactly one gem. At 100 coins per gem, a wallet of 250 coins
        // ends at 150 coins and one more gem. If the spend is not successful, no gem is added and
        // the not-enough alert is shown.
        if (playerStats.wallet.SpendCoins(this.gemCostInCoins) == TransactionStatus.Successful) {
            playerStats.wallet.AddGemsAndSave(1);
            ShowAlert(string.Format("Wow!\nYou now have {0} coins and {1} gems.\nGo grab some upgrades!", playerStats.wallet.GetCoins(), playerStats.wallet.GetGems()), "Sweet!");
        } else {
            Debug.Log("Not enuf coins!");
            ShowAlert("Not enough coins!", "OK");
        }
    }
}
