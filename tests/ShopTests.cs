/*
 * Drives the shop screen through MenuScreenTest. OpenShop reaches the title screen, sets the
 * coins, clears hasBoughtSomething and then loads the shop. Tests click buttons by name, complete
 * or withhold store purchases through Unibiller, and simulate a trip to the browser with paired
 * OnApplicationPause messages. Each reward is checked in memory, in the save read back by a fresh
 * SaveManager, in the confirmation popup's text and in the button states.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : MenuScreenTest
{
    static Transform Pack(ShopController shop, string id)
    {
        // Each pack sits under "Packs", named by its product id.
        return shop.transform.Find("Packs/" + id);
    }

    static string WaitingText(ShopController shop)
    {
        return shop.GetComponent<OtherFreeStuff>().waitingTime.text;
    }

    /// <summary>The buy confirmation slides in with its text; OK closes it and gives the clicks back.</summary>
    static void Confirm(string text)
    {
        // 0.5 s lets the popup slide in before its text is read, and the second wait lets it
        // close. Assert.False on a Unity object passes once the object is destroyed.
        EngineHost.RunFor(0.5f);
        BuyConfirmationPopup popup = UnityEngine.Object.FindObjectOfType<BuyConfirmationPopup>();
        Assert.Equal(text, popup.infoText.text);
        Click(AllButtons.OkButton_BuyConfirmation.ToString());
        EngineHost.RunFor(0.5f);
        Assert.False(popup);
    }

    /// <summary>The player leaves for the browser and comes back.</summary>
    static void LeaveAndReturn()
    {
        // Pausing and then resuming is how the game sees the player leave and come back; 0.6 s
        // lets it react to the return.
        EngineHost.Broadcast("OnApplicationPause", true);
        EngineHost.Broadcast("OnApplicationPause", false);
        EngineHost.RunFor(0.6f);
    }

    ShopController OpenShop(int coins)
    {
        ReachTitleScreen();
        Saved.coins = coins;
        Saved.hasBoughtSomething = false;
        return Load<ShopController>(SceneNames.Shop);
    }

    [Fact]
    public void PacksComeFromTheInventoryAndOnlyACompletedPurchasePays()
    {
        ShopController shop = OpenShop(100);
        SavedProperties saved = Saved;
        Pack coins1 = Pack(shop, "gunrider.coins1").GetComponent<Pack>();
        Assert.Equal(new[] { "Handful of coins", "0.99 USD", "1000 coins" }, new[] { coins1.label.text, coins1.price.text, coins1.coins.text });
        // The world-3 pack grants no coins, so its coins text is empty.
        Assert.Equal(string.Empty, Pack(shop, "gunrider.world3").GetComponent<Pack>().coins.text);
        Assert.Equal(string.Empty, shop.transform.Find("Connecting Label").GetComponent<Text>().text);
        Assert.Equal(new[] { "Share the game", "300 coins", "Restore purchases" }, new[] { shop.freeStuff[0].label.text, shop.freeStuff[0].coins.text, shop.restore.text });
        BannerController banner = shop.GetComponentInChildren<BannerController>();
        Assert.Equal(new[] { "Shop", "100" }, new[] { banner.screenTitle.text, banner.moneyLabel.text });
        Assert.False(banner.shopButton.activeSelf);

        // The store never takes the payment.
        Assert.Equal("gunrider.coins2", UnpaidPurchase("gunrider.coins2"));
        // The unpaid purchase changes neither the coins nor hasBoughtSomething, and no popup
        // appears.
        Assert.Equal(100, saved.coins);
        Assert.False(saved.hasBoughtSomething);
        Assert.Null(UnityEngine.Object.FindObjectOfType<BuyConfirmationPopup>());

        Unibiller.CompletePurchaseForTest("gunrider.coins2");
        // Completing coins2 adds 3000 to the 100 already held and is saved at once, as a fresh
        // SaveManager reads 3100.
        Assert.Equal(3100, new SaveManager().Load().coins);
        Assert.True(saved.hasBoughtSomething);
        Confirm("You received 3000 coins!");
        Assert.Equal("3100", banner.moneyLabel.text);

        Unibiller.CompletePurchaseForTest("gunrider.world3");
        Assert.True(saved.world3Unlocked);
        // Unlocking world 3 raises levelsDone to at least 20, disables the pack's button and hides
        // its price.
        Assert.True(saved.levelsDone >= 20);
        Assert.False(Pack(shop, "gunrider.world3").GetComponent<Button>().interactable);
        Assert.False(Pack(shop, "gunrider.world3").Find("PriceBg").gameObject.activeSelf);
        Confirm("World 3 is unlocked!");

        // A lost save gets the bought world back from the store.
        saved.world3Unlocked = false;
        // Restore asks the store for past purchases and unlocks world 3 again.
        Click(AllButtons.RestorePurchases_Shop.ToString());
        Assert.True(saved.world3Unlocked);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ShareAndTweetPayOnceInTwelveHours()
    {
        ShopController shop = OpenShop(0);
        SavedProperties saved = Saved;

        Click("Free0");
        Assert.Equal(300, saved.coins);
        Confirm("You received 300 coins!");
        Click("Free0");
        Assert.Equal("You can share again in 12 hours.", WaitingText(shop));
        Assert.Equal(300, saved.coins);
        // A share time 13 hours in the past, stored as DateTime.ToBinary text, is beyond the
        // 12-hour wait, so the next share pays again: 300 becomes 600.
        PlayerPrefs.SetString("facebookShareGunRider", DateTime.Now.AddHours(-13).ToBinary().ToString());
        Click("Free0");
        Assert.Equal(600, saved.coins);
        Confirm("You received 300 coins!");

        Click("Free2");
        // The tweet button opens the tweet page; the reward of 300 only comes when the player
        // returns, taking 600 to 900.
        Assert.StartsWith("https://twitter.com/intent/tweet", Application.OpenedURLs[Application.OpenedURLs.Count - 1]);
        LeaveAndReturn();
        Assert.Equal(900, saved.coins);
        Confirm("You received 300 coins!");
        Click("Free2");
        Assert.Equal("You can post again in 12 hours.", WaitingText(shop));
        // The refused second post leaves the save at 900.
        Assert.Equal(900, new SaveManager().Load().coins);
    }

    [Fact]
    public void ALikePaysOnlyWhenTheAppReturnsWithANetwork()
    {
        ShopController shop = OpenShop(0);
        SavedProperties saved = Saved;

        Click("Free1");
        Assert.Contains("https://www.facebook.com/QUALELIX", Application.OpenedURLs);
        // With no network on return, nothing is paid, a message is shown and liked stays false.
        Application.internetReachability = NetworkReachability.NotReachable;
        LeaveAndReturn();
        Assert.Equal("No internet connection.", WaitingText(shop));
        Assert.Equal(0, saved.coins);
        Assert.False(saved.liked);

        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        LeaveAndReturn();
        Assert.Equal(300, saved.coins);
        Assert.True(new SaveManager().Load().liked);
        // Once the like has paid, its button is disabled.
        Assert.False(shop.freeStuff[1].GetComponent<Button>().interactable);
        Confirm("You received 300 coins!");

        // Once only.
        int opened = Application.OpenedURLs.Count;
        Click("Free1");
        LeaveAndReturn();
        Assert.Equal(opened, Application.OpenedURLs.Count);
        Assert.Equal(300, saved.coins);
    }
}
