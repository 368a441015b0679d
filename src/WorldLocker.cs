/*
 * Locker panel for a gated world. Initialize records the world and shows the panel with localized
 * text. The billing events hooked in Start fill in the unlock price, restore past purchases, and
 * reload the level select scene when a world becomes unlocked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class WorldLocker : MonoBehaviour {
    public Text buttonLabel;
    public Text infoText;
    int currentWorld;

    void Start() {
        Unibiller.onBillerReady += onBillerReady;
        Unibiller.onTransactionsRestored += onTransactionsRestored;
        Unibiller.onPurchaseCancelled += onCancelled;
        Unibiller.onPurchaseFailed += onFailed;
        Unibiller.onPurchaseCompleteEvent += onPurchased;
        Unibiller.Initialise();
    }

    /// <summary>
    /// The billing events are static, so each handler has to be removed before this object goes
    /// away.
    /// </summary>
    void OnDestroy() {
        Unibiller.onBillerReady -= onBillerReady;
        Unibiller.onTransactionsRestored -= onTransactionsRestored;
        Unibiller.onPurchaseCancelled -= onCancelled;
        Unibiller.onPurchaseFailed -= onFailed;
        Unibiller.onPurchaseCompleteEvent -= onPurchased;
    }

    /// <summary>
    /// onBillerReady reads the world set here, so the price it shows depends on Initialize having
    /// run first.
    /// </summary>
    public void Initialize(int _currentWorld) {
        currentWorld = _currentWorld;
        gameObject.SetActive(true);
        IMultilanguage textmanager = GameManager.Instance.GetTextmanager();
        string str = textmanager.GetText("notenoughstars");
        str = str.Replace("%X%", GeneralFunctions.ColoredText(currentWorld * 30, "yellow"));
        int starsHave = LevelSelectController.starsOnEachWorld[currentWorld - 1];
        if (currentWorld == 2) {
            starsHave += LevelSelectController.starsOnEachWorld[currentWorld - 2];
        }
        str = str.Replace("%Y%", GeneralFunctions.ColoredText(starsHave, "red"));
        infoText.text = textmanager.GetText("fullversion");
    }

    private void onBillerReady(UnibillState state) {
        // The item index is the world minus one, and the price is formatted with up to two
        // decimals, so 1.5 stays 1.5 and 2.00 becomes 2.
        string priceLabel = Unibiller.AllNonConsumablePurchasableItems[currentWorld - 1].priceInLocalCurrency.ToString("0.##") + " " + Unibiller.AllNonConsumablePurchasableItems[currentWorld - 1].isoCurrencySymbol;
        string buttonText = GameManager.Instance.GetTextmanager().GetText("unlock");
        buttonText = buttonText.Replace("%X%", priceLabel);
        buttonLabel.text = buttonText;

        // Restoring after the price is set lets onTransactionsRestored pick up worlds that were
        // bought earlier.
        Unibiller.restoreTransactions();
    }

    void onTransactionsRestored(bool success) {
        // The flags are read before and after InApps applies the restore, so the scene reloads
        // only when a world's flag has changed.
        bool w2 = GameManager.Instance.GetGameStatus().savedProperties.world2Unlocked;
        bool w3 = GameManager.Instance.GetGameStatus().savedProperties.world3Unlocked;
        
        InApps.onTransactionsRestored(success);
        bool newW2 = (w2 != GameManager.Instance.GetGameStatus().savedProperties.world2Unlocked);
        bool newW3 = (w3 != GameManager.Instance.GetGameStatus().savedProperties.world3Unlocked);

        if (newW2 || newW3) {
            RefreshWorld();
        }
    }

    private void onCancelled(PurchasableItem item) {
        Debug.Log("cancel " + item);
    }

    private void onFailed(PurchasableItem item) {
        Debug.Log("faled " + item);
    }

    private void onPurchased(PurchaseEvent pEvent) {
        Debug.Log(pEvent.PurchasedItem);
        // After the non-consumables are updated, the level select scene is reloaded so its
        // Initialize reads the saved world flags again.
        InApps.UpdateNonConsumables();
        RefreshWorld();
        GA.API.Business.NewEvent("Unlock World LevelSelect:" + pEvent.PurchasedItem.Id.ToString(), pEvent.PurchasedItem.isoCurrencySymbol, 1);
    }

    private void RefreshWorld() {
        GameManager.Instance.GetAssetLoader().LoadNewScene(SceneNames.LevelSelect, true, LoadingDirection.BottomToTop, LoadingGraphics.LoadingPrefab.ToString());
    }
}
