/*
 * Refreshes one level button from the level's saved prefs and data, and Start and updateData run
 * the same refresh. The name is always set. An unlocked level gets the blue glow sprite and its
 * original icon and outline colour, and the buy button is animated with true only when the level
 * is locked, in which case the gem price is shown.
 */
using UnityEngine;

public class MultiplayerLevelData : MonoBehaviour
{
    private const string GREY_SCALE = "_g";
    private const string UNLOCKED_LEVEL_SPRITE_NAME = "cat_sim_levels_circle_glow_blue";

    public UISprite buttonSprite;
    public UILabel houseNumber;
    public UISprite levelIcon;
    public LevelParams level;
    public UILabel levelName;
    public PanelAnimationInfo buyLevelButton;
    public UILabel unlockPrice;

    /// <summary>
    /// greyed makes the refresh safe to repeat: the outline colour is saved and the suffix added
    /// only on a change to locked, so two locked refreshes leave a single suffix.
    /// </summary>
    private bool greyed;
    private Color houseNumberColor;

    void Start()
    {
        setDataFromPrefs(level, buttonSprite);
    }

    public void updateData()
    {
        setDataFromPrefs(level, buttonSprite);
    }

    void setDataFromPrefs(LevelParams level, UISprite buttonSprite)
    {
        LevelPrefs prefs = Levels.Instance.getLevelPrefs(level);

        int stars = prefs.stars;
        bool unlocked = prefs.unlocked;
        bool played = prefs.played;
        int record = prefs.record;

        LevelData ld = Levels.Instance.getLevelData(level);

        levelName.text = ld.displayName;

        if (unlocked)
        {
            buttonSprite.spriteName = UNLOCKED_LEVEL_SPRITE_NAME;
            if (greyed)
            {
                houseNumber.effectColor = houseNumberColor;
                // Strips exactly as many characters as the suffix that locking appended.
                levelIcon.spriteName = levelIcon.spriteName.Substring(0, levelIcon.spriteName.Length - GREY_SCALE.Length);
                greyed = false;
            }
            buyLevelButton.Animate(false, false);
        }
        else
        {
            if (!greyed)
            {
                houseNumberColor = houseNumber.effectColor;
                levelIcon.spriteName += GREY_SCALE;
                greyed = true;
            }
            houseNumber.effectColor = new Color(0.203f, 0.203f, 0.203f);
            buyLevelButton.Animate(true, false);
            unlockPrice.text = ld.gems.ToString();
        }
    }
}
