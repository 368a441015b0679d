/*
 * Opens the garage over seeded saved properties and clicks its upgrade buttons by name. It then
 * checks coins, upgrade levels, button labels and states, the car preview, the health and shield
 * bars, sounds, popups and the save file. Load, Saved, SignInForAchievements and the owned sprite
 * come from MenuScreenTest. Click sends a new object named like the button through the input
 * manager, so a purchase takes the same path a press does. A new SaveManager reads the file back,
 * which shows what a purchase stored, apart from the live properties.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : MenuScreenTest
{
    const string WeaponSound = "ROBOTIC Mech Movement 03 Leg (stereo)", ArmorSound = "ROBOTIC Mech Movement 02 Leg + Footstep (stereo)";

    /// <summary>
    /// A child named after the clip under the main sound holder is taken as the sign that the clip
    /// was played.
    /// </summary>
    static bool Played(string clip)
    {
        return GameManager.mainSoundHolder.transform.Find(clip) != null;
    }

    [Fact]
    public void CoinsBuyTheCarsUpgradesWhichTheButtonsAndThePreviewShow()
    {
        ReachTitleScreen();
        List<string> achievements = SignInForAchievements();
        SavedProperties saved = Saved;
        saved.coins = 8000;
        saved.totalCoinsSpend = 42000;
        saved.currentLevel = 4;
        // Index 2 is the only car with no upgrades, and the asserts below show it to be the
        // current car. Buying its four upgrades then completes one car and then every car.
        saved.currentArmor = new[] { 2, 2, 0 };
        saved.currentWeapon = new[] { 2, 2, 0 };
        saved.health = 70f;
        GarageController garage = Load<GarageController>(SceneNames.Garage);
        int car = saved.currentCar;
        ThreeStateUpgradeButon[] buttons = garage.upgradeButtons;
        Transform preview = garage.car.transform.GetChild(0);
        GarageBars bars = garage.GetComponentInChildren<GarageBars>();

        // The buttons are weapon 1, weapon 2, armor 1 and armor 2, in that order. Each label names
        // its upgrade with that upgrade's price for the current car.
        Assert.Equal("Weapon 2 - " + Enums.weaponPrices[car, 1], buttons[1].transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal("Armor 1 - " + Enums.armorPrices[car, 0], buttons[2].transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal("Play", garage.playLabel.text);
        Assert.True(buttons[0].GetComponent<Button>().interactable);
        // Weapon 2 stays locked until weapon 1 is owned.
        Assert.False(buttons[1].GetComponent<Button>().interactable);
        Assert.False(preview.Find("Weapon1").gameObject.activeSelf);
        // The bars are 200 pixels at 100 points.
        Assert.Equal(140f, bars.healthBar.rectTransform.rect.width);
        // With no armor, the frame around the shield bar is hidden.
        Assert.False(bars.shieldBar.transform.parent.gameObject.activeSelf);

        Click("Weapon1_Garage");
        // A purchase takes its price from the coins and adds the same amount to the total spent.
        Assert.Equal(8000 - Enums.weaponPrices[car, 0], saved.coins);
        Assert.Equal(42000 + Enums.weaponPrices[car, 0], saved.totalCoinsSpend);
        Assert.Equal(1, saved.currentWeapon[car]);
        // The bought upgrade's button shows the owned sprite and turns off, and the next level in
        // the same line opens. The preview shows only the weapon level now owned.
        Assert.Same(owned, buttons[0].GetComponent<Button>().image.sprite);
        Assert.False(buttons[0].GetComponent<Button>().interactable);
        Assert.True(buttons[1].GetComponent<Button>().interactable);
        Assert.True(preview.Find("Weapon1").gameObject.activeSelf);
        Assert.False(preview.Find("Weapon2").gameObject.activeSelf);

        Click("Weapon2_Garage");
        Click("Armor1_Garage");
        Assert.True(bars.shieldBar.transform.parent.gameObject.activeSelf);
        // Armor 1 gives a shield of 50, which at 2 pixels a point is 100 pixels.
        Assert.Equal(100f, bars.shieldBar.rectTransform.rect.width);
        Click("Armor2_Garage");
        Assert.Equal(100f, saved.shield);
        Assert.True(preview.Find("Armor2").gameObject.activeSelf);
        // With armor 2 owned, the last button has nothing left to buy.
        Assert.False(buttons[3].GetComponent<Button>().interactable);
        SavedProperties stored = new SaveManager().Load();
        Assert.Equal(new[] { 2, 2 }, new[] { stored.currentWeapon[car], stored.currentArmor[car] });
        // The four upgrades cost 7000 together, which leaves 1000 of the 8000 coins.
        Assert.Equal(8000 - 7000, stored.coins);
        // Spent past 14000, all upgrades of one car, then of all cars.
        Assert.Equal(new[] { "ACHIEVEMENT_ID_17", "ACHIEVEMENT_ID_11", "ACHIEVEMENT_ID_12" }, achievements.GetRange(achievements.Count - 3, 3));
        Assert.Contains("ACHIEVEMENT_ID_10", achievements);
        Assert.Empty(EngineHost.Exceptions);

        Click(AllButtons.Play_Garage.ToString());
        // Play loads the level stored as current, level 4 of the first world.
        Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "World_1_LVL_4"));
    }

    [Fact]
    public void ALevelOfTheFirstWorldOpensTheGarageOfTheFirstCar()
    {
        ReachTitleScreen();
        Saved.storyWasShowed = true;
        Click(AllButtons.PlayButton_TitleScreen.ToString());
        WaitForScreen<LevelSelectController>();

        // Level 4 belongs to the first world, so the garage switches to car 0 and shows that car's
        // model and its rows of prices.
        Click("Level4");
        GarageController garage = WaitForScreen<GarageController>();
        EngineHost.RunFrame();
        Assert.Equal(0, Saved.currentCar);
        Assert.Equal("MainCar0(Clone)", garage.car.transform.GetChild(0).name);
        Assert.Equal("Weapon 1 - " + Enums.weaponPrices[0, 0], garage.upgradeButtons[0].transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal("Armor 2 - " + Enums.armorPrices[0, 1], garage.upgradeButtons[3].transform.GetChild(0).GetComponent<Text>().text);
    }

    [Fact]
    public void WithTooFewCoinsTheNoMoneyPopupLeadsToTheShopAndBack()
    {
        ReachTitleScreen();
        SavedProperties saved = Saved;
        saved.coins = 100;
        GarageController garage = Load<GarageController>(SceneNames.Garage);
        int price = Enums.armorPrices[saved.currentCar, 0];

        // 100 coins is below the armor 1 price, so the click opens the no-money popup instead of
        // buying. The popup states both amounts.
        Click("Armor1_Garage");
        EngineHost.RunFor(0.5f);
        NoMoneyGaragePopup popup = Object.FindObjectOfType<NoMoneyGaragePopup>();
        Assert.Equal("You need <color=red>" + price + " coins</color>, but you only have <color=yellow>100 coins</color>.", popup.labelText.text);
        Assert.Equal(new[] { "Back", "Shop" }, new[] { popup.backBtnLabel.text, popup.shopBtnLabel.text });
        // Nothing is spent and no armor level is given.
        Assert.Equal(100, saved.coins);
        Assert.Equal(0, saved.currentArmor[saved.currentCar]);
        Assert.Equal(0, saved.totalCoinsSpend);

        Click(AllButtons.Shop_NoMoneyGarage_Popup.ToString());
        WaitForScreen<ShopController>();
        // The shop goes back where it was opened from.
        Click(AllButtons.Back_Banner.ToString());
        // Waiting for the first garage to be destroyed makes WaitForScreen return the newly loaded
        // garage, not the old one.
        Assert.True(EngineHost.RunUntil(() => !garage));
        WaitForScreen<GarageController>();
    }

    [Fact]
    public void OnlyArmorRefillsTheShield()
    {
        ReachTitleScreen();
        SavedProperties saved = Saved;
        saved.coins = 5000;
        // An armor level of 1 already owned gives a shield of 50 when the garage loads.
        saved.currentArmor[saved.currentCar] = 1;
        Load<GarageController>(SceneNames.Garage);
        Assert.Equal(50f, saved.shield);

        // The weapon's new level equals the armor's, yet it is no armor.
        Click("Weapon1_Garage");
        // Each line has its own sound, so the clip played tells a weapon purchase from an armor
        // purchase.
        Assert.True(Played(WeaponSound));
        Assert.False(Played(ArmorSound));
        Assert.Equal(50f, saved.shield);

        Click("Armor2_Garage");
        Assert.True(Played(ArmorSound));
        Assert.Equal(100f, saved.shield);
    }

    [Fact]
    public void AfterEnoughLevelsTheRatePopupOpensAndYesRatesTheGame()
    {
        ReachTitleScreen();
        SavedProperties saved = Saved;
        // With 6 levels done, the rate popup opens by itself over the garage.
        saved.levelsDone = 6;
        Load<GarageController>(SceneNames.Garage);
        EngineHost.RunFor(0.5f);
        RatePopup popup = Object.FindObjectOfType<RatePopup>();
        Assert.Equal("Enjoying the game? Please take a moment to rate it.", popup.infoText.text);
        // Opening the popup moves the next prompt to level 16.
        Assert.Equal(16, saved.levelToRate);

        Click(AllButtons.Yes_Rate_Popup.ToString());
        EngineHost.RunFor(0.5f);
        Assert.False(popup);
        // Yes stores the rated flag and opens the game's store page.
        Assert.True(new SaveManager().Load().rated);
        Assert.Contains("market://details?id=com.example.gunrider", Application.OpenedURLs);

        // Back from the garage goes to the level select.
        Click(AllButtons.Back_Banner.ToString());
        WaitForScreen<LevelSelectController>();
        Assert.Empty(EngineHost.Exceptions);
    }
}
