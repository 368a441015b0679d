/*
 * Builds the level select screen for three worlds of ten levels each. It totals the stars per
 * world, submits star achievements, labels each world, and marks the stars and lock state on every
 * level button. The selected world index is also written as the current car. A locker panel with a
 * purchase offer appears for a world whose gate check holds. Clicks select worlds, start a level
 * through the garage, buy worlds or leave the screen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectController : GenericInterfaceController {
    public Sprite worldNormalSprite;
    public Sprite worldDisabledSprite;
    public Sprite lvlDisabledSprite;
    public WorldLocker locker;
    private static int totalWorlds = 3, levelsPerWorld = 10;
    public Transform[] levels;
    public Transform worlds;
    private int currentWorld = -1;
    /// <summary>
    /// This is static so WorldLocker can read the per-world star totals; CountingStars fills it.
    /// </summary>
    public static int[] starsOnEachWorld;
    /// <summary>
    /// World index 0 is always open; the other two entries are taken from the saved purchase flags
    /// in Initialize.
    /// </summary>
    private bool[] worldsUnlocked = new bool[] { true, false, false };

    public override void Start() {
        base.Start();
        Initialize();
    }

	private void Initialize(){
		worldsUnlocked[1] = savedProperties.world2Unlocked;
        worldsUnlocked[2] = savedProperties.world3Unlocked;
		// The world index doubles as the car index, so a car index of 3 or more is brought back to
		// 2.
		if (savedProperties.currentCar >= 3) {
			savedProperties.currentCar = 2;		
		}
        // Stars have to be counted before the labels and gate checks below, because those read
        // starsOnEachWorld.
        CountingStars();
        IMultilanguage t = GameManager.Instance.GetTextmanager();
		 for (int j = 0; j < totalWorlds; j++) {
            worlds.GetChild(j).GetChild(0).GetComponent<Text>().text = t.GetText("world") + " " + (j + 1);
             worlds.GetChild(j).GetChild(1).GetComponent<Text>().text = starsOnEachWorld[j].ToString();
        }
		 for (int i = 0; i < totalWorlds;  i ++) {
		    levels[i].gameObject.SetActive(false);
            bool dontDeactivate = CheckIfWorldIsUnlocked(i);
            // Progress within world i is levelsDone minus ten for each earlier world; for example,
            // 13 levels done gives 13 for world 0, 3 for world 1 and -7 for world 2.
            int lastLevelUnlocked = savedProperties.levelsDone - i * levelsPerWorld;
            if (worldsUnlocked[i]) {
                // For a bought world a negative value is raised to 0, so its first level is the
                // open one; otherwise -7 matches no level and all ten get the disabled sprite.
                lastLevelUnlocked = Mathf.Max(lastLevelUnlocked, 0);
            }
		    for (int j = 0; j < levelsPerWorld; j++) {
		        levels[i].GetChild(j).GetChild(0).GetComponent<Text>().text = (j + 1).ToString();
                // The stars for level j of world i are stored at index i*10 + j, and the three
                // star images show at 1, 2 and 3 stars.
                byte stars = savedProperties.starsOnEachLevel[j + levelsPerWorld * i];
                levels[i].GetChild(j).GetChild(1).gameObject.SetActive(stars > 0);
                levels[i].GetChild(j).GetChild(2).gameObject.SetActive(stars > 1);
                levels[i].GetChild(j).GetChild(3).gameObject.SetActive(stars > 2);
               
		        if (j < lastLevelUnlocked) {

                } else if (j == lastLevelUnlocked) {
		                // The next level to play gets the highlighted sprite and can be clicked
		                // unless the world is gated.
		                levels[i].GetChild(j).GetComponent<Button>().image.sprite = levels[i].GetChild(j).GetComponent<Button>().spriteState.highlightedSprite;
                        levels[i].GetChild(j).GetComponent<Button>().interactable = !dontDeactivate;
                    }
		            else {
		                SpriteState ss = levels[i].GetChild (j).GetComponent<Button>().spriteState;
		                ss.disabledSprite = lvlDisabledSprite;
		                levels[i].GetChild (j).GetComponent<Button>().spriteState = ss;						
		                levels[i].GetChild (j).GetComponent<Button>().interactable = false;
		            }
		    }
		}

        // The loop above deactivated every world's level panel, and SelectWorld(0) shows the panel
        // for world 0.
        SelectWorld(0);
	}

    /// <summary>
    /// Takes a GameObject but ignores it and calls the base version that has no parameters.
    /// </summary>
    void EnableButtons(GameObject go) {
        base.EnableButtons();
    }

    public override void PerformClickActions(GameObject button) {
        if (button.name.StartsWith("World")){
            // World buttons are named World plus a number that starts at 1, so World2 selects
            // index 1.
            int selectedWorld = int.Parse(button.name.Substring(5)) - 1;
            SelectWorld(selectedWorld);
        }
        if (button.name.StartsWith("Level")) {
            int selectedLevel = int.Parse(button.name.Substring(5));
            // The level number is the world times ten plus the number parsed from the button name;
            // for example, Level3 in world 1 gives 13.
            savedProperties.currentLevel = savedProperties.currentCar * levelsPerWorld + selectedLevel;
            LoadNewScene(SceneNames.Garage, true, LoadingDirection.TopToBottom, LoadingGraphics.LoadingPrefab.ToString());
        }
        if (button.name == AllButtons.UnlockBtn_LevelSelect.ToString()) {
            // World 1 maps to purchasable item 0, and world 2 maps to item 1.
            Unibiller.initiatePurchase(Unibiller.AllNonConsumablePurchasableItems[currentWorld - 1].Id);
        }
        if (button.name == AllButtons.GooglePlayButton.ToString()) {
            Application.ExternalEval("parent.location.href='https://play.google.com/store/apps/details?id=com.example.gunrider'");
            GA.API.Design.NewEvent("GooglePlay:Worlds");
        }
        if (button.name == AllButtons.Back_Banner.ToString() || button.name == "ScriptsHolder") {
            LoadNewScene(SceneNames.TitleScreen, true, LoadingDirection.BottomToTop, LoadingGraphics.LoadingPrefab.ToString());
        }
        if (button.name == AllButtons.MoreGamesBtn_Banner.ToString()) {
            Application.ExternalEval("parent.location.href='http://www.games.example/?utm_source=" + GameManager.url + "&utm_medium=more-games-selectLevelScreen&utm_campaign=gun-rider'");
        }
        if (button.name == AllButtons.LogoButton.ToString()) {
            Application.ExternalEval("parent.location.href='http://www.games.example/?utm_source=" + GameManager.url + "&utm_medium=logo&utm_campaign=gun-rider'");
        }
    }

    private void SelectWorld(int selectedWorld = 0) {
        currentWorld = selectedWorld;
        UpdateButtons();
        // The selected world also becomes the current car, which the garage and the level number
        // use.
        savedProperties.currentCar = currentWorld;
        // The locker appears when the gate check returns true, and is hidden otherwise.
        if (CheckIfWorldIsUnlocked(currentWorld)) {
            locker.Initialize(currentWorld);
        }
        else {
            locker.gameObject.SetActive(false);
        }
        RefreshWorldButtons();
    }

    private void RefreshWorldButtons() {
        for (int i = 0; i < totalWorlds; i++) {
            if (savedProperties.currentCar != i) {
                worlds.GetChild(i).GetComponent<Button>().image.sprite = worldDisabledSprite;
                worlds.GetChild(i).GetChild(0).GetComponent<Text>().color = Color.white;
                worlds.GetChild(i).GetChild(1).GetComponent<Text>().color = Color.white;
            } else {
                worlds.GetChild(i).GetComponent<Button>().image.sprite = worldNormalSprite;
                worlds.GetChild(i).GetChild(0).GetComponent<Text>().color = ThreeStateUpgradeButon.textColor;
                worlds.GetChild(i).GetChild(1).GetComponent<Text>().color = ThreeStateUpgradeButon.textColor;
            }
        }
    }

    private void UpdateButtons() {
        for (int i = 0; i < totalWorlds; i++) {
            levels[i].gameObject.SetActive(i == currentWorld);
        }
    }

    private void CountingStars() {
        starsOnEachWorld = new int[totalWorlds];
        int stars3 = 0, worlds30 = 0;
        for (int i = 0; i < totalWorlds; i++) {
            for (int j = 0; j < levelsPerWorld; j++) {
                // A world total of 30 means all ten of its levels have three stars.
                starsOnEachWorld[i] += savedProperties.starsOnEachLevel[i * 10 + j];
                if (savedProperties.starsOnEachLevel[i * 10 + j] == 3) {
                    stars3++;
                }
            }
            if(starsOnEachWorld[i] == 30) {
                GameManager.Instance.GetAchievementManager().SumbitAchievement(AchievementName.FinishOneWorldWith30Stars);
                worlds30++;
            }
        }
        if (worlds30 == 3) {
            GameManager.Instance.GetAchievementManager().SumbitAchievement(AchievementName.CollectAllStars);
        }
        if(stars3 >= 10) {
            GameManager.Instance.GetAchievementManager().SumbitAchievement(AchievementName.Finish10LevelsWith3Stars);
        }
    }

    private bool CheckIfWorldIsUnlocked(int currentWorld) {
        // Returns true only for a world after the first that has not been bought and whose
        // previous world has fewer than levelsPerWorld * 4 = 40 stars; world 0 always gives false.
        bool dontDeactivate = ((currentWorld > 0 && starsOnEachWorld[currentWorld - 1] < levelsPerWorld * 4));
        dontDeactivate = dontDeactivate && !worldsUnlocked[currentWorld];
        return dontDeactivate;
    }
}
