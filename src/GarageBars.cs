/*
 * Draws the garage health and shield bars as widths scaled from the health bar's starting width.
 * It resets empty health to full and saves the game status on start and after each redraw.
 */
using UnityEngine;
using UnityEngine.UI;

public class GarageBars : MonoBehaviour {
    public Image healthBar;
    public Image shieldBar;
    SavedProperties savedProperties;
    private GameStatus gameStatus;
    float maxWidth;

    // Use this for initialization
    public virtual void Start() {
        // The starting width counts as 100 percent for both bars; for example, health 40 with a
        // bar 300 wide gives a width of 120.
        maxWidth = healthBar.rectTransform.rect.width;
        gameStatus = GameManager.Instance.GetGameStatus();
        savedProperties = gameStatus.savedProperties;
        InitializeHealth();
        InitializeShield();
        GameManager.Instance.GetGameStatus().SaveGameStatus();
    }

    private void InitializeHealth() {
        // Health below 1 is reset to 100, so a car with 0 health is shown with a full bar.
        if (savedProperties.health < 1) {
            savedProperties.health = 100;
        }
    }

    private void InitializeShield() {
        if (gameStatus.currentArmor == 0) {
            shieldBar.transform.parent.gameObject.SetActive(false);
        }
    }

    public void UpdateBars() {
        shieldBar.transform.parent.gameObject.SetActive((gameStatus.currentArmor != 0));
        float width = (savedProperties.health / 100f) * maxWidth;
        healthBar.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
        width = (savedProperties.shield / 100f) * maxWidth;
        shieldBar.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
        gameStatus.SaveGameStatus();
    }
}
