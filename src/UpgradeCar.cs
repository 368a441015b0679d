/*
 * Shows the car's weapon and armor parts that match the saved upgrade levels, reading those levels
 * from the game status at the end of the first frame.
 */
using UnityEngine;
using System.Collections;

public class UpgradeCar : MonoBehaviour {
    private int weapon;
    private int armor;
    private GameStatus gameStatus;

    void Start() {
        StartCoroutine(Initialize());
    }

    IEnumerator Initialize() {
        yield return new WaitForEndOfFrame();
        RefreshUpgrades();
    }

    public void RefreshUpgrades() {
        gameStatus = GameManager.Instance.GetGameStatus();
        weapon = gameStatus.currentWeapon;
        armor = gameStatus.currentArmor;
        ActivateCurrentUpgrades(transform);
    }

    private void ActivateCurrentUpgrades(Transform currentParent) {
        foreach (Transform child in currentParent) {
            if (child.name.Contains("Weapon")) {
                // The id is the name's last character, so Weapon3 shows only when the weapon level
                // is 3 or higher; a last character that isn't a digit makes int.Parse throw.
                int id = int.Parse(child.name.Substring(child.name.Length - 1));
                child.gameObject.SetActive(id <= weapon);
            }

            if (child.name.Contains("Armor")) {
                int id = int.Parse(child.name.Substring(child.name.Length - 1));
                child.gameObject.SetActive(id <= armor);
            }

            if (child.childCount > 0) {
                // Recursion reaches every descendant, not just direct children.
                ActivateCurrentUpgrades(child);
            }
        }
    }
}
