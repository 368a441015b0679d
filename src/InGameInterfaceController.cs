/*
 * Drives the in-game HUD. It finds the player car, stores each indicator's starting x position as
 * its full mark, and moves each indicator to value/100 of that mark as the car raises life, shield
 * and cooldown events. Shield and second-weapon parts are hidden or disabled when those upgrades
 * are missing. It opens the pause popup from the pause button or when the application pauses, and
 * gives the player controls back once the popup closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InGameInterfaceController : GenericInterfaceController {
    private bool viewInterface = false;
    private GenericCar playerController;

    public RectTransform cooldownIndicator;
    public RectTransform secondCooldownIndicator;
    public GameObject secondCooldownObject;
    public RectTransform lifeIndicator;
    RectTransform shieldIndicator;
    public GameObject secondFireButton;
    public Text moreGamesLabel;

    IMultilanguage textManager;
    private float tempLifePosX;
    private float tempShieldPosX;
    private float tempCooldownPosX;
    private float tempSecondCooldownPosX;

    public override void Start() {
        textManager = GameManager.Instance.GetTextmanager();
        moreGamesLabel.text = textManager.GetText("moregames");

        base.Start();
        StartCoroutine(InitializeInGameInterfaceController());

    }

    IEnumerator InitializeInGameInterfaceController() {
        // Looks first for the car with the saved current car index, then tries MainCar0 through
        // MainCar2 in order.
        GameObject playerGo = GameObject.Find("MainCar" + savedProperties.currentCar);
        if (playerGo == null) {
            for (int i = 0; i < 3; i++) {
                playerGo = GameObject.Find("MainCar" + i);
                if (playerGo) {
                    break;
                }
            }
        }
        // If no car is found, the message is logged and the editor is paused.
        if (playerGo == null) {
            Debug.Log("acuma sigur nu-i nici o masina in scena");
            Debug.Break();
        }
        shieldIndicator = GameObject.Find("ShieldIndicator").GetComponent<RectTransform>();
        // These positions are captured before any event moves the indicators, so they serve as the
        // 100 percent marks.
        tempLifePosX = lifeIndicator.anchoredPosition.x;
        tempShieldPosX = shieldIndicator.anchoredPosition.x;
        tempCooldownPosX = cooldownIndicator.anchoredPosition.x;
        tempSecondCooldownPosX = secondCooldownIndicator.anchoredPosition.x;
        playerController = playerGo.GetComponent<GenericCar>();
        // Checks once per frame until the car has its GenericCar component.
        while (playerController == null) {
            playerController = playerGo.GetComponent<GenericCar>();
            yield return null;
        }
        // Without armor the shield handler is never subscribed, and removing it in OnDestroy does
        // nothing because removing a handler that was never added has no effect.
        if (gameStatus.currentArmor == 0) {
            shieldIndicator.gameObject.SetActive(false);
        } else {
            ChangeShieldIndicator(savedProperties.shield);
            GenericCar.onShieldChanged += ChangeShieldIndicator;
        }
        // A weapon level below 2 means the second tier is missing, so the second fire button is
        // greyed to half-alpha black and its cooldown is hidden.
        if (gameStatus.currentWeapon < 2) {
            secondFireButton.GetComponent<Button>().interactable = false;
            secondFireButton.GetComponent<Image>().color = new Color(0, 0, 0, .5f);
            secondFireButton.transform.GetChild(0).GetComponent<Image>().color = new Color(0, 0, 0, .5f);
            secondCooldownObject.SetActive(false);
            secondCooldownIndicator.gameObject.SetActive(false);
        } else {
            playerController.onSecondCooldownChanged += ChangeSecondCooldownIndicator;
        }

        ChangeLifeIndicator(savedProperties.health);
        playerController.onCooldownChanged += ChangeCooldownIndicator;
        GenericCar.onLifeChanged += ChangeLifeIndicator;

    }

    private void ChangeCooldownIndicator(float cooldown) {
        // Only the first cooldown is clamped; for example, with a full mark at x 200, a cooldown
        // of 150 stays at x 200 instead of x 300.
        if (cooldown > 100) {
            cooldown = 100;
        }
        float xfinal = tempCooldownPosX * cooldown / 100;
        cooldownIndicator.anchoredPosition = new Vector2(xfinal, cooldownIndicator.anchoredPosition.y);
    }

    private void ChangeSecondCooldownIndicator(float cooldown) {
        float xfinal = tempSecondCooldownPosX * cooldown / 100;
        secondCooldownIndicator.anchoredPosition = new Vector2(xfinal, secondCooldownIndicator.anchoredPosition.y);
    }

    private void ChangeLifeIndicator(float currentLife) {
        // Life 25 with a full mark at x 200 places the indicator at x 50.
        float xfinal = tempLifePosX * currentLife / 100;
        lifeIndicator.anchoredPosition = new Vector2(xfinal, lifeIndicator.anchoredPosition.y);
    }

    private void ChangeShieldIndicator(float currentShield) {
        float xfinal = tempShieldPosX * currentShield / 100;
        shieldIndicator.anchoredPosition = new Vector2(xfinal, shieldIndicator.anchoredPosition.y);
    }

    public override void PerformClickActions(GameObject button) {
        if (button.name == AllButtons.PauseButton_InGameInterface.ToString()) {
            Debug.Log(button);
            PausedGame();
        }
        if (button.name == AllButtons.MoreGamesButton_InGameInterface.ToString()) {
            Application.ExternalEval("parent.location.href='http://www.games.example/?utm_source=" + GameManager.url + "&utm_medium=more-games-inGameScreen&utm_campaign=gun-rider'");
        }
        if (button.name == AllButtons.LogoButton.ToString()) {
            Application.ExternalEval("parent.location.href='http://www.games.example/?utm_source=" + GameManager.url + "&utm_medium=logo&utm_campaign=gun-rider'");
        }
    }

    void OnApplicationPause(bool pauseStatus) {
        if (AssetsLoaderManager.isLoading) {
            return;
        }
        // The handler is ignored while assets load; a pause that comes while the game is not
        // already paused opens the pause popup.
        if (pauseStatus && !LevelController.paused) {
            PausedGame();
        }
        else {
            // On resume, or on a pause while already paused, time stays stopped as long as the
            // level is marked paused.
            StartCoroutine(Freeze());
        }
    }

    IEnumerator Freeze() {
        if (LevelController.paused) {
            Time.timeScale = 0;
        }
        yield return new WaitForEndOfFrame();
    }

    private void PausedGame() {
        LoadPopup(PopupNames.Pause_Popup);
        LevelController.Instance.PauseGame();
        // Records that the pause hid the player's controls, so EnableButtons knows to bring them
        // back.
        viewInterface = true;
        LevelController.Instance.GetPlayerInputController().DisableInterface();
    }

    public override void EnableButtons() {
        if (viewInterface) {
            LevelController.Instance.GetPlayerInputController().EnableInterface();
            viewInterface = false;
        }
        base.EnableButtons();
    }

    public override void OnDestroy() {
        base.OnDestroy();
        // GenericCar's life and shield events are static and outlive this object, so its handlers
        // have to be removed here.
        GenericCar.onLifeChanged -= ChangeLifeIndicator;
        playerController.onCooldownChanged -= ChangeCooldownIndicator;
        GenericCar.onShieldChanged -= ChangeShieldIndicator;
        playerController.onSecondCooldownChanged -= ChangeSecondCooldownIndicator;
    }
}
