/*
 * Fills in a screen's top banner. One frame after start it takes the shared text manager and saved
 * properties, localizes the labels and the screen title, and hides the shop button on the shop
 * scene. From then on it copies the saved coin count into the money label on every physics step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BannerController : MonoBehaviour {

    public GameObject shopButton;
    public GameObject refillButton;
    public Text moneyLabel, screenTitle;
    public Text shopLabel, refillLabel;
    IMultilanguage textManager;
    private SavedProperties savedProperties;
    bool instantiated = false;

    void Start() {
        StartCoroutine(Instantiate());
    }


    IEnumerator Instantiate() {
        // Nothing below runs until the end of the first frame, which is why FixedUpdate waits for
        // instantiated before reading savedProperties.
        yield return new WaitForEndOfFrame();
        textManager = GameManager.Instance.GetTextmanager();
        savedProperties = GameManager.Instance.GetGameStatus().savedProperties;
        shopLabel.text = textManager.GetText("moregames");
        refillLabel.text = textManager.GetText("refill");
        if (Application.loadedLevelName == SceneNames.Shop.ToString()) {
            shopButton.SetActive(false);
        }
        screenTitle.text = textManager.GetText(Application.loadedLevelName + "_Scene");
        instantiated = true;
    }

    public void FixedUpdate() {
        if (!instantiated) {
            return;
        }
        moneyLabel.text = savedProperties.coins.ToString();
    }
}
