/*
 * Runs the garage screen. It sets the shield to the armor tier's cap, fills the upgrade buttons
 * and price labels one frame later, sells weapon and armor tiers for the current car, and routes
 * the play, back and outbound buttons. Every purchase goes through AddAnUpgrade, which charges
 * coins, raises the saved tier, checks achievements, saves, and redraws the buttons, the car and
 * the bars. After initialization it hooks the loader once so it can show the rate popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GarageController: GenericInterfaceController {
    public ThreeStateUpgradeButon[] upgradeButtons;
    public CarHandlerGarage car;
    public BannerController banner;
    public Text playLabel;
    public Button repairButton;

    public override void Start() {
        base.Start();
        StartCoroutine(Initialize());
        // This runs before the Initialize coroutine resumes, so the bars and the repair button
        // drawn a frame later already see the refilled shield.
        savedProperties.shield = GetMaxAmountOfShield();
    }

    IEnumerator Initialize() {
        yield return new WaitForEndOfFrame();
        InitializeThreeStateButtons();
        InitializeLabels();
        FindObjectOfType<GarageBars>().UpdateBars();
        // Coins held plus coins spent gives total earnings; for example, 30000 held and 20000
        // spent reach the 50000 achievement.
        if (savedProperties.coins + savedProperties.totalCoinsSpend >= 50000) {
            GameManager.Instance.GetAchievementManager().SumbitAchievement(AchievementName.Earn50000Coins);
        }

        // Rate detaches itself on its first call, so the rate check runs only for the next
        // interface load.
        loader.onInterfaceWasLoaded += Rate;
    }

    void Rate(ScreenNames s) {
        loader.onInterfaceWasLoaded -= Rate;

        Debug.Log("rated: " + GameManager.Instance.GetGameStatus().savedProperties.rated);
        if (!savedProperties.rated) {
            Debug.Log(savedProperties.levelsDone + " > " + savedProperties.levelToRate);
            // Each prompt moves the threshold 10 levels past levelsDone; for example, 5 levels
            // done against a threshold of 4 sets the threshold to 15.
            if (savedProperties.levelsDone > savedProperties.levelToRate) {
                savedProperties.levelToRate = savedProperties.levelsDone + 10;
                LoadPopup(PopupNames.Rate_Popup);
            }
        }
    }

    public override void PerformClickActions(GameObject button) {
        // Upgrade buttons are matched by name prefix and the others by exact name. The ref points
        // into the current car's slot of the saved tier array, so the increment in AddAnUpgrade is
        // stored in place.
        if (button.name.StartsWith("Armor")) {
            AddAnUpgrade(Enums.armorPrices, ref savedProperties.currentArmor[savedProperties.currentCar]);
        }
        if (button.name.StartsWith("Weapon")) {
            AddAnUpgrade(Enums.weaponPrices, ref savedProperties.currentWeapon[savedProperties.currentCar]);
            car.ActivateCurrentUpgrades();
        }

        if (button.name == AllButtons.Play_Garage.ToString()) {
            GameManager.Instance.GetSoundManager().FadeOutLoop();

            LoadNewScene(SceneNames.Game, true, LoadingDirection.TopToBottom, LoadingGraphics.LoadingPrefab.ToString());
        }

        if (button.name == AllButtons.MoreGamesBtn_Banner.ToString()) {
            // Sends the hosting page to an external games site, with GameManager.url as the source
            // and this screen as the medium.
            Application.ExternalEval("parent.location.href='http://www.games.example/?utm_source=" + GameManager.url + "&utm_medium=more-games-garageScreen&utm_campaign=gun-rider'");
        }
        if (button.name == AllButtons.LogoButton.ToString()) {
            Application.ExternalEval("parent.location.href='http://www.games.example/?utm_source=" + GameManager.url + "&utm_medium=logo&utm_campaign=gun-rider'");
        }
        // An object named ScriptsHolder is handled like the back button.
        if (button.name == AllButtons.Back_Banner.ToString() || button.name == "ScriptsHolder") {
            LoadNewScene(SceneNames.LevelSelect, true, LoadingDirection.BottomToTop, LoadingGraphics.LoadingPrefab.ToString());
        }
    }

    private void InitializeThreeStateButtons() {
        // Buttons 0 and 1 are weapon tiers 0 and 1, and buttons 2 and 3 are armor tiers 0 and 1;
        // each is passed the current weapon or armor level.
        upgradeButtons[0].Initialize(0, gameStatus.currentWeapon);
        upgradeButtons[1].Initialize(1, gameStatus.currentWeapon);
        upgradeButtons[2].Initialize(0, gameStatus.currentArmor);
        upgradeButtons[3].Initialize(1, gameStatus.currentArmor);
    }

    private void InitializeLabels() {
        IMultilanguage textmanager = GameManager.Instance.GetTextmanager();
        string weapon = textmanager.GetText("weapon");
        string armor = textmanager.GetText("armor");

        // Each label shows the tier number and its price, taken from row currentCar of the
        // matching price table.
        upgradeButtons[0].transform.GetChild(0).GetComponent<Text>().text = weapon + " 1 - " + Enums.weaponPrices[savedProperties.currentCar, 0];

        upgradeButtons[1].transform.GetChild(0).GetComponent<Text>().text = weapon + " 2 - " + Enums.weaponPrices[savedProperties.currentCar, 1];
        upgradeButtons[2].transform.GetChild(0).GetComponent<Text>().text = armor + " 1 - " + Enums.armorPrices[savedProperties.currentCar, 0];
        upgradeButtons[3].transform.GetChild(0).GetComponent<Text>().text = armor + " 2 - " + Enums.armorPrices[savedProperties.currentCar, 1];

        playLabel.text = textmanager.GetText("play");
        repairButton.transform.GetChild(0).GetComponent<Text>().text = textmanager.GetText("repair");
        // Repair stays enabled while either value is below full; with armor tier 1 the shield cap
        // is 50, so a shield of 49 enables it.
        repairButton.interactable = savedProperties.health <= 99 || savedProperties.shield <= GetMaxAmountOfShield() - 1;
    }

    private void AddAnUpgrade(int[,] prices, ref int upgrade) {
        // The current tier count doubles as the price column for the next tier, so a car with no
        // armor pays prices[car, 0].
        int price = prices[savedProperties.currentCar, upgrade];
        if (!CheckMoney(price)) {
            return;
        }
        savedProperties.coins -= price;
        upgrade += 1;
        savedProperties.totalCoinsSpend += price;
        if (savedProperties.totalCoinsSpend >= 14000) {
            GameManager.Instance.GetAchievementManager().SumbitAchievement(AchievementName.Spend14000Coins);
        }
        // A reference comparison with the armor table selects the armor sound and refills the
        // shield to the new tier's cap.
        if (prices == Enums.armorPrices) {
            savedProperties.shield = GetMaxAmountOfShield();
            GameManager.Instance.GetSoundManager().AddFxSound(GameManager.mainSoundHolder, "interfata/ROBOTIC Mech Movement 02 Leg + Footstep (stereo)", false);
        } else {
            GameManager.Instance.GetSoundManager().AddFxSound(GameManager.mainSoundHolder, "interfata/ROBOTIC Mech Movement 03 Leg (stereo)", false);
        }
        // Two tiers each of armor and weapon make 4 for one car, and 3 cars times 4 gives the 12
        // checked below.
        if(gameStatus.currentArmor + gameStatus.currentWeapon == 4) {
            GameManager.Instance.GetAchievementManager().SumbitAchievement(AchievementName.AllUpgradesForOneCar);
        }
        int weNeed = 0;
        for (int i = 0; i < 3; i++) {
            weNeed += savedProperties.currentArmor[i];
            weNeed += savedProperties.currentWeapon[i];
        }
        if (weNeed == 12) {
            GameManager.Instance.GetAchievementManager().SumbitAchievement(AchievementName.AllUpgradesForAllCars);
        }
        gameStatus.SaveGameStatus();
        InitializeThreeStateButtons();
        car.ActivateCurrentUpgrades();
        FindObjectOfType<GarageBars>().UpdateBars();
    }

    private bool CheckMoney(int price) {
        if (savedProperties.coins < price) {
            // The price reaches the popup through a static field that is set before the popup
            // loads.
            NoMoneyGaragePopup.price = price;
            LoadPopup(PopupNames.NoMoneyGarage_Popup);
            return false;
        }
        return true;
    }

    private int GetMaxAmountOfShield() {
        // The shield cap depends on the armor tier: tier 1 gives 50, tier 2 gives 100, and any
        // other value gives 0.
        if (gameStatus.currentArmor == 1) {
            return 50;
        }
        if (gameStatus.currentArmor == 2) {
            return 100;
        }
        return 0;
    }
}
