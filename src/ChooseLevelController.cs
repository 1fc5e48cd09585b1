/*
 * Drives the level-selection screen: it shows either the day or the night set of level buttons,
 * opens the shop or the locked-level popup, and starts levels through Levels.Instance. Start picks
 * the first mode and tip state from saved level data, and switchMode flips the mode afterwards.
 * Every popup path dims the background, hides the level buttons and turns off the shop and back
 * colliders, and the matching close method undoes all three, so opens and closes must stay paired.
 * dayMode, switchModePressed and startedFirstNightModeLevel are the state shared by these calls.
 */
using UnityEngine;

public class ChooseLevelController : MonoBehaviour
{
    public PanelAnimationInfo backgroundAnimation;
    public UITexture backgroundTexture;
    /// <summary>
    /// Tint put on backgroundTexture while dayMode is false; switching back to day mode resets it
    /// to white.
    /// </summary>
    public Color nightColorTint;
    public PanelAnimationInfo[] DayLevelsAnimation;
    public PanelAnimationInfo[] NightLevelsAnimation;
    public PanelAnimationInfo shopButtonAnimation;
    public PanelAnimationInfo backButtonAnimation;
    public UnlockLevelPopup unlockLevelPopup;
    public InAppGUIController inAppController;
    private UITexture currentLevelTexture;
    public UISprite dayModeIcon;
    public UISprite nightModeIcon;
    public PanelAnimationInfo gameModeAnimation;
    public PanelAnimationInfo switchModeTip;
    public TweenScale switchModeButtonPulse;
    /// <summary>
    /// Chooses which of the two button arrays animateLevelButtons shows; switchMode toggles it.
    /// </summary>
    private bool dayMode = true;
    /// <summary>
    /// Starts true so the tip stays hidden; only Start's first-visit branch clears it, and the next
    /// switchMode sets it back once.
    /// </summary>
    private bool switchModePressed = true;
    /// <summary>
    /// Set by Start when House level 0x3e8 was played, another level numbered 0x3e8 or higher is
    /// unlocked, or the active level is numbered 0x3e8 or higher; while false, chooseLevel reports
    /// the chosen level to analytics.
    /// </summary>
    private bool startedFirstNightModeLevel;

    /// <summary>
    /// Reached through the method name passed as a string in showShop; closeShop undoes this
    /// blocked state.
    /// </summary>
    public void actualShopShow()
    {
        this.inAppController.showPopup(true);
        this.backgroundAnimation.Animate(true, false);
        this.animateLevelButtons(false);
        this.shopButtonAnimation.enableCollider(false);
        this.backButtonAnimation.enableCollider(false);
    }

    /// <summary>
    /// Only the array for the current mode follows show; the other array is always animated out, so
    /// one call both hides the old set and shows the new one.
    /// </summary>
    private void animateLevelButtons(bool show)
    {
        for (int i = 0; i < this.DayLevelsAnimation.Length; i++)
        {
            if (this.dayMode)
            {
                this.DayLevelsAnimation[i].Animate(show, false);
            }
            else
            {
                this.DayLevelsAnimation[i].Animate(false, false);
            }
        }
        for (int j = 0; j < this.NightLevelsAnimation.Length; j++)
        {
            if (this.dayMode)
            {
                this.NightLevelsAnimation[j].Animate(false, false);
            }
            else
            {
                this.NightLevelsAnimation[j].Animate(show, false);
            }
        }
    }

    public void backToCatCustomization()
    {
        Application.LoadLevel(SceneManager.catCustomization);
    }

    /// <summary>
    /// The cost is taken only when the balance covers it: 12 gems against a cost of 10 leaves 2 and
    /// loads the level, while 8 gems spends nothing and opens the shop.
    /// </summary>
    public void buyCurrentLevel(int gemCost, LevelParams levelToUnlock)
    {
        int gems = PrefsKeysMain.getGems(0);
        if (gems >= gemCost)
        {
            PrefsKeysMain.addGems(-gemCost);
            // Saves the purchase and refreshes the level's data before the level is loaded.
            LevelUnlockController.unlockLevel(gemCost, levelToUnlock);
            Levels.Instance.loadLevel(levelToUnlock, true, false);
        }
        else
        {
            this.showShop();
        }
    }

    public void chooseLevel(LevelParams level)
    {
        LevelPrefs levelPrefs = Levels.Instance.getLevelPrefs(level);
        int stars = levelPrefs.stars;
        bool unlocked = levelPrefs.unlocked;
        bool played = levelPrefs.played;
        int @record = levelPrefs.record;
        if (unlocked)
        {
            LevelData data = Levels.Instance.getLevelData(new LevelParams(PrefsKeys.LevelType.House, 0x3e8, 0));
            // True only when House level 0x3e8 is unlocked and startedFirstNightModeLevel is still
            // false, e.g. on the first visit after that level unlocks.
            if (!(this.startedFirstNightModeLevel || !data.levelPrefs.unlocked))
            {
                AnalyticsTutorials.nightModeUnlockedNightLevelOpened(level);
            }
            // Clears any forced character-upgrade state before the level starts.
            PrefsKeys.setForceingCharacterUpgrade(false);
            PrefsKeys.setCharacterForceToBuyIndex(-1);
            this.startSelectedLevel(level);
        }
        else
        {
            // Locked level: block the screen like the other popups and show which level and star
            // count unlock it; closeUnlockLevelPopup reverses this.
            this.shopButtonAnimation.enableCollider(false);
            this.backButtonAnimation.enableCollider(false);
            this.backgroundAnimation.Animate(true, false);
            LevelUnlockRequirments requirments = new LevelUnlockRequirments(level, 0, 0);
            Levels.Instance.findUnlockRequirements(level, out requirments);
            this.unlockLevelPopup.showLockedDoorPopup(level, requirments.level, requirments.stars);
        }
    }

    public void closeLevelInfo()
    {
        this.backgroundAnimation.Animate(false, false);
        this.animateLevelButtons(true);
        this.currentLevelTexture.enabled = false;
        this.shopButtonAnimation.enableCollider(true);
        this.backButtonAnimation.enableCollider(true);
    }

    public void closeShop()
    {
        this.inAppController.showPopup(false);
        this.backgroundAnimation.Animate(false, false);
        this.animateLevelButtons(true);
        this.shopButtonAnimation.enableCollider(true);
        this.backButtonAnimation.enableCollider(true);
    }

    public void closeUnlockLevelPopup()
    {
        this.backgroundAnimation.Animate(false, false);
        this.animateLevelButtons(true);
        this.shopButtonAnimation.enableCollider(true);
        this.backButtonAnimation.enableCollider(true);
        this.unlockLevelPopup.hideLockedDoorPopup();
    }

    /// <summary>
    /// Walks back along the chain of unlock requirements and loads the first unlocked required
    /// level it finds. Each step lowers maxRecursions and the walk stops once it drops below zero,
    /// so a start of 0x12 allows at most 19 lookups and loads nothing if none is unlocked.
    /// </summary>
    private void findTimeChallengeForThisLevel(LevelParams levelRequired, int maxRecursions)
    {
        if (maxRecursions >= 0)
        {
            LevelUnlockRequirments requirments;
            Levels.Instance.findUnlockRequirements(levelRequired, out requirments);
            if (Levels.Instance.getLevelPrefs(requirments.level).unlocked)
            {
                Levels.Instance.loadLevel(requirments.level, true, true);
                maxRecursions = 0;
            }
            else
            {
                maxRecursions--;
                this.findTimeChallengeForThisLevel(requirments.level, maxRecursions);
            }
        }
    }

    /// <summary>
    /// Loads the level itself when it is unlocked, otherwise searches its prerequisites; unlike the
    /// plain start paths, the third loadLevel argument is true here.
    /// </summary>
    public void getTimeChallengeForThisLevel(LevelParams levelRequired)
    {
        if (Levels.Instance.getLevelPrefs(levelRequired).unlocked)
        {
            Levels.Instance.loadLevel(levelRequired, true, true);
        }
        else
        {
            this.findTimeChallengeForThisLevel(levelRequired, 0x12);
        }
    }

    public void showShop()
    {
        // The strings name this class's actualShopShow and closeShop and go with this gameObject,
        // so renaming either method means changing them here too.
        InAppController.checkInternetConnectionWithInit(base.gameObject, "actualShopShow", string.Empty, 2f, "closeShop");
    }

    private void Start()
    {
        bool flag = false;
        // flag ends true if any unlocked level numbered 0x3e8 or higher exists other than House
        // level 0x3e8 part 0.
        for (int i = 0; i < Levels.Instance.levels.Count; i++)
        {
            if (((Levels.Instance.levels[i].levelParams.number >= 0x3e8) && Levels.Instance.levels[i].levelPrefs.unlocked) && ((Levels.Instance.levels[i].levelParams.number != 0x3e8) || ((Levels.Instance.levels[i].levelParams.type != PrefsKeys.LevelType.House) || (Levels.Instance.levels[i].levelParams.partNumber != 0))))
            {
                flag = true;
                break;
            }
        }
        LevelData data = Levels.Instance.getLevelData(new LevelParams(PrefsKeys.LevelType.House, 0x3e8, 0));
        if (data.levelPrefs.unlocked)
        {
            // Only when House 0x3e8 is unlocked but not played and flag is false does the tip show
            // and the button pulse, with switchModePressed cleared so the first press dismisses
            // both.
            if (!data.levelPrefs.played && !flag)
            {
                this.switchModePressed = false;
                this.switchModeTip.Animate(true, false);
                this.dayMode = true;
                this.animateLevelButtons(true);
                this.switchModeButtonPulse.enabled = true;
                AnalyticsTutorials.nightModeUnlockedChooseLevelOpen();
            }
            else
            {
                this.startedFirstNightModeLevel = true;
                this.dayMode = true;
                this.animateLevelButtons(true);
                this.switchModeButtonPulse.enabled = false;
            }
            // Coming back from a level numbered 0x3e8 or higher opens in night mode: dayMode is
            // forced true first so the toggle in switchMode lands on false and applies the night
            // tint and icons.
            if (Levels.Instance.getActiveLevel().number >= 0x3e8)
            {
                this.startedFirstNightModeLevel = true;
                this.dayMode = true;
                this.switchMode();
            }
            this.gameModeAnimation.Animate(true, false);
        }
        else
        {
            // With House 0x3e8 locked the mode control is never animated in, so the screen stays
            // in day mode.
            this.dayMode = true;
            this.animateLevelButtons(true);
            this.switchModeButtonPulse.enabled = false;
        }
    }

    public void startSelectedLevel(LevelParams level)
    {
        // Reports the first level launched after this flag was set, with the selected character's
        // name, then clears the flag so the report is made only once.
        if (PrefsKeys.getcollectLevelLaunchedAfterTimeToUpgrade(false))
        {
            AnalyticsTutorials.timeToUpgradeLevelOpenedAfter(2, MainCharacters.Instance.characters[PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Character, 0)].displayName, level);
            PrefsKeys.setCollectLevelLaunchedAfterTimeToUpgrade(false);
        }
        Levels.Instance.loadLevel(level, true, false);
    }

    public void startStreetLevel()
    {
        // Loads Map level 0 part 0 without checking its unlock state.
        Levels.Instance.loadLevel(new LevelParams(PrefsKeys.LevelType.Map, 0, 0), true, false);
    }

    public void switchMode()
    {
        this.dayMode = !this.dayMode;
        if (this.dayMode)
        {
            this.backgroundTexture.color = Color.white;
            this.dayModeIcon.enabled = true;
            this.nightModeIcon.enabled = false;
        }
        else
        {
            this.backgroundTexture.color = this.nightColorTint;
            this.dayModeIcon.enabled = false;
            this.nightModeIcon.enabled = true;
        }
        this.animateLevelButtons(true);
        // Runs only on the first press after Start armed the tip.
        if (!this.switchModePressed)
        {
            this.switchModePressed = true;
            this.switchModeTip.Animate(false, false);
            this.switchModeButtonPulse.enabled = false;
            AnalyticsTutorials.nightModeUnlockedNightButtonClicked();
        }
    }
}
