/*
 * Serves as the base class for menu screen tests. Its constructor clears the test store's
 * purchases and registers, with the engine host, builders for the level select, garage and shop
 * scenes and for three popup prefabs. Each builder creates a tree of GameObjects with the child
 * names and component fields that the screen scripts are given, and the tests read back the same
 * fields and shared sprites. Helpers give subclasses the game's current progress, a scene load
 * through the current screen, a Google Play sign-in that records unlocked achievements, and a
 * purchase click that reports the refused product. The achievement handler is kept in a field so
 * Dispose can unhook it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part for level select, the garage and the shop: their scenes and popups, laid out
/// with the objects their scripts look up.
/// </summary>
public abstract class MenuScreenTest : EngineTest
{
    /// <summary>
    /// Product ids for the shop layout, which makes one pack button per id, named by the id.
    /// </summary>
    protected static readonly string[] products = { "gunrider.coins1", "gunrider.coins2", "gunrider.coins3", "gunrider.coins4", "gunrider.world2", "gunrider.world3" };
    /// <summary>
    /// Shared sprites that the layouts assign and the tests compare by reference: highlighted goes
    /// into each level's highlightedSprite, disabledLevel is the screen's disabled-level sprite,
    /// and owned is the garage upgrade sprite for owned items.
    /// </summary>
    protected static readonly Sprite highlighted = new Sprite(), disabledLevel = new Sprite(), owned = new Sprite();

    protected MenuScreenTest()
    {
        // Purchases are cleared in the constructor, which runs before each test, so a world or
        // pack bought in one test does not carry into the next.
        Unibiller.ClearPurchasesForTest();
        EngineHost.RegisterScene(SceneNames.LevelSelect.ToString(), LayOutLevelSelect);
        EngineHost.RegisterScene(SceneNames.Garage.ToString(), LayOutGarage);
        EngineHost.RegisterScene(SceneNames.Shop.ToString(), LayOutShop);
        // Each prefab builder gets the root object and gives it a CanvasGroup, the popup script
        // and Text children for the fields that script reads.
        EngineHost.RegisterPrefab("Popups/NoMoneyGarage_Popup", root =>
        {
            NoMoneyGaragePopup popup = Popup<NoMoneyGaragePopup>(root);
            popup.labelText = Label(root, "Info");
            popup.backBtnLabel = Label(root, "Back");
            popup.shopBtnLabel = Label(root, "Shop");
        });
        EngineHost.RegisterPrefab("Popups/Rate_Popup", root =>
        {
            RatePopup popup = Popup<RatePopup>(root);
            popup.infoText = Label(root, "Info");
            popup.yesLabel = Label(root, "Yes");
            popup.noLabel = Label(root, "No");
        });
        EngineHost.RegisterPrefab("Popups/BuyConfirmationPopup", root =>
        {
            BuyConfirmationPopup popup = Popup<BuyConfirmationPopup>(root);
            popup.infoText = Label(root, "Info");
            popup.okLabel = Label(root, "Ok");
        });
    }

    /// <summary>
    /// The handler that SignInForAchievements added; removing it while it is still null leaves the
    /// event unchanged.
    /// </summary>
    GoogleGPGSAgent.OnAchievementUnlocked_Delegate achievementUnlocked;

    public override void Dispose()
    {
        // Unhooked before the base Dispose, so the static event no longer adds to this test's
        // list.
        GoogleGPGSAgent.OnAchievementUnlocked -= achievementUnlocked;
        base.Dispose();
    }

    protected static SavedProperties Saved
    {
        // Read again on each access from the current GameManager, so it follows whichever progress
        // object the game holds at that moment.
        get { return GameManager.Instance.GetGameStatus().savedProperties; }
    }

    /// <summary>The current screen loads the scene through the loader, as the game's screens do.</summary>
    protected static T Load<T>(SceneNames scene) where T : GenericInterfaceController
    {
        // The transition runs top to bottom with the standard loading prefab; WaitForScreen then
        // waits for the screen of type T.
        AssetsLoaderManager.currentInterface.LoadNewScene(scene, true, LoadingDirection.TopToBottom, LoadingGraphics.LoadingPrefab.ToString());
        return WaitForScreen<T>();
    }

    /// <summary>Signs the player in as the preloader and the Google Play listener do; returns the unlocked achievement ids.</summary>
    protected List<string> SignInForAchievements()
    {
        // The list is returned at once and filled later, as the game unlocks achievements after
        // sign-in.
        List<string> unlocked = new List<string>();
        GoogleGPGS.Instance().Login();
        GameManager.loginForAchievements = true;
        // Stored in the field so that Dispose removes this same delegate.
        achievementUnlocked = unlocked.Add;
        GoogleGPGSAgent.OnAchievementUnlocked += achievementUnlocked;
        return unlocked;
    }

    /// <summary>Clicks a button that starts a purchase; returns the product whose purchase the store turned down.</summary>
    protected static string UnpaidPurchase(string button)
    {
        // Stays null if the store reports no failure.
        string failed = null;
        System.Action<PurchasableItem> onFailed = item => failed = item.Id;
        // The handler is attached only around the click, so a failure reported after Click returns
        // is not recorded.
        Unibiller.onPurchaseFailed += onFailed;
        Click(button);
        Unibiller.onPurchaseFailed -= onFailed;
        // The half second after the click lets the screen react before the caller checks it.
        EngineHost.RunFor(0.5f);
        return failed;
    }

    protected static Text Label(GameObject parent, string name)
    {
        // Adds a child with the given name and a Text component, and returns the Text.
        return Opening.Child(parent, name).AddComponent<Text>();
    }

    protected static Button NewButton(GameObject parent, string name)
    {
        // An Image is added before the Button; its sprite is what the level tests read through the
        // button.
        GameObject button = Opening.Child(parent, name);
        button.AddComponent<Image>();
        return button.AddComponent<Button>();
    }

    static T Popup<T>(GameObject root) where T : GenericPopup
    {
        // Every popup script is added to an object that already has a CanvasGroup.
        root.AddComponent<CanvasGroup>();
        return root.AddComponent<T>();
    }

    static void LayOutLevelSelect()
    {
        // Three worlds, each a World button with Name and Stars labels and a Levels container of
        // ten level buttons; each level's children are Number, then Star1 to Star3.
        LevelSelectController screen = Opening.LayOutScreen<LevelSelectController>("LevelSelect");
        GameObject root = screen.gameObject;
        screen.worldNormalSprite = new Sprite();
        screen.worldDisabledSprite = new Sprite();
        screen.lvlDisabledSprite = disabledLevel;
        GameObject worlds = Opening.Child(root, "Worlds");
        screen.worlds = worlds.transform;
        // Indexed by world from 0, so levels[1] holds World 2's buttons.
        screen.levels = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject world = NewButton(worlds, "World" + (i + 1)).gameObject;
            Label(world, "Name");
            Label(world, "Stars");
            GameObject levels = Opening.Child(root, "Levels" + (i + 1));
            screen.levels[i] = levels.transform;
            for (int j = 0; j < 10; j++)
            {
                Button level = NewButton(levels, "Level" + (j + 1));
                // Every level shares the highlighted sprite, so a test can tell which level the
                // screen marked as next.
                level.spriteState = new SpriteState { highlightedSprite = highlighted };
                Label(level.gameObject, "Number");
                for (int star = 1; star <= 3; star++)
                    Opening.Child(level.gameObject, "Star" + star);
            }
        }
        // The locker shows only for a locked world.
        GameObject locker = Opening.Child(root, "Locker");
        locker.SetActive(false);
        screen.locker = locker.AddComponent<WorldLocker>();
        screen.locker.infoText = Label(locker, "Info");
        // The unlock button is named from AllButtons so tests can click it by that name; its text
        // is a child label.
        screen.locker.buttonLabel = Label(NewButton(locker, AllButtons.UnlockBtn_LevelSelect.ToString()).gameObject, "Label");
    }

    static void LayOutGarage()
    {
        GarageController garage = Opening.LayOutScreen<GarageController>("Garage");
        GameObject root = garage.gameObject;
        // The order of these names fixes upgradeButtons indices 0 to 3.
        string[] buttons = { "Weapon1_Garage", "Weapon2_Garage", "Armor1_Garage", "Armor2_Garage" };
        garage.upgradeButtons = new ThreeStateUpgradeButon[4];
        for (int i = 0; i < 4; i++)
        {
            Button button = NewButton(root, buttons[i]);
            Label(button.gameObject, "Label");
            garage.upgradeButtons[i] = button.gameObject.AddComponent<ThreeStateUpgradeButon>();
            garage.upgradeButtons[i].clickable = new Sprite();
            garage.upgradeButtons[i].unavalable = new Sprite();
            // Only owned is shared; clickable and unavalable are new sprites for each button.
            garage.upgradeButtons[i].owned = owned;
        }
        garage.playLabel = Label(root, "PlayLabel");
        garage.repairButton = NewButton(root, "Repair_Garage");
        Label(garage.repairButton.gameObject, "Label");

        GarageBars bars = Opening.Child(root, "Bars").AddComponent<GarageBars>();
        bars.healthBar = Opening.Child(bars.gameObject, "Health").AddComponent<Image>();
        bars.healthBar.rectTransform.sizeDelta = new Vector2(200f, 20f);
        // The shield bar sits one level deeper, under ShieldFrame.
        bars.shieldBar = Opening.Child(Opening.Child(bars.gameObject, "ShieldFrame"), "Shield").AddComponent<Image>();

        // The car holder gets three car prefabs, Cars/MainCar0 to Cars/MainCar2, each holding what
        // RegisterPrefab returns.
        garage.car = Opening.Child(root, "CarHolder").AddComponent<CarHandlerGarage>();
        garage.car.cars = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            garage.car.cars[i] = EngineHost.RegisterPrefab("Cars/MainCar" + i, car =>
            {
                car.AddComponent<Rigidbody>();
                car.AddComponent<UpgradeCar>();
                // The part names match the upgrade button names without their _Garage suffix, plus
                // a rider child.
                foreach (string part in new[] { "rider", "Weapon1", "Weapon2", "Armor1", "Armor2" })
                    Opening.Child(car, part);
            });
        }
    }

    static void LayOutShop()
    {
        ShopController shop = Opening.LayOutScreen<ShopController>("Shop");
        GameObject root = shop.gameObject;
        root.AddComponent<InApps>();
        // The free-stuff timer label is a child named Waiting Time.
        root.AddComponent<OtherFreeStuff>().waitingTime = Label(root, "Waiting Time");
        Label(root, "Connecting Label").text = "Connecting";
        GameObject packs = Opening.Child(root, "Packs");
        // One pack button per product id, with Label, Coins and Price labels and a PriceBg child.
        foreach (string id in products)
        {
            Button button = NewButton(packs, id);
            Pack pack = button.gameObject.AddComponent<Pack>();
            pack.label = Label(button.gameObject, "Label");
            pack.coins = Label(button.gameObject, "Coins");
            pack.price = Label(button.gameObject, "Price");
            Opening.Child(button.gameObject, "PriceBg");
        }
        // Five free-reward buttons, named Free0 to Free4.
        shop.freeStuff = new Free[5];
        for (int i = 0; i < 5; i++)
        {
            shop.freeStuff[i] = NewButton(root, "Free" + i).gameObject.AddComponent<Free>();
            shop.freeStuff[i].label = Label(shop.freeStuff[i].gameObject, "Label");
            shop.freeStuff[i].coins = Label(shop.freeStuff[i].gameObject, "Coins");
        }
        shop.restore = Label(root, "Restore");
        shop.ads = Label(root, "Ads");

        BannerController banner = Opening.Child(root, "Banner").AddComponent<BannerController>();
        // The banner's shop and refill entries are plain children named from AllButtons, without
        // Button components, and each has a child named Label.
        banner.shopButton = Opening.Child(banner.gameObject, AllButtons.ShopBtn_Banner.ToString());
        banner.refillButton = Opening.Child(banner.gameObject, AllButtons.RefillBtn_Banner.ToString());
        banner.moneyLabel = Label(banner.gameObject, "Money");
        banner.screenTitle = Label(banner.gameObject, "Title");
        banner.shopLabel = Label(banner.shopButton, "Label");
        banner.refillLabel = Label(banner.refillButton, "Label");
    }
}
