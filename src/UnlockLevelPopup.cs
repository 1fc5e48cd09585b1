/*
 * Runs the locked-level popup: showLockedDoorPopup fills in the level to buy, its gem price, and
 * the required level's icon and number, keeps them in public fields, and shows a matching preview
 * picture. panelAnimation is fetched in Start, so the show and hide methods rely on Start having
 * run first.
 */
using UnityEngine;

public class UnlockLevelPopup : MonoBehaviour
{
    private const string HOUSE_NUMBER = "cat_sim_levels_";
    public UISprite levelIconHouse;
    public UISprite levelIconGarden;
    public UISprite levelIconFloor1;
    public UISprite levelIconFloor2;
    public UILabel levelNumber;
    public UILabel levelToUnlockName;
    public UILabel levelToUnlockCost;
    public LevelParams levelToUnlcok;
    public LevelParams levelRequired;
    public int gemsToUnlock;
    private PanelAnimationInfo panelAnimation;
    public PopupInfo.PopupPictures[] pictures;

    public void hideLockedDoorPopup()
    {
        this.panelAnimation.Animate(false, false);
    }

    private void setLevelIcon(PrefsKeys.LevelType level, int levelNumber, int levelPart)
    {
        // The number and icon flags are static fields that updateLevelData fills, so they are read
        // right after that call.
        UnlockLevelHelper_DOG.updateLevelData(level, levelNumber, levelPart);
        this.levelNumber.text = UnlockLevelHelper_DOG.levelNumber.ToString();
        this.levelIconHouse.enabled = UnlockLevelHelper_DOG.levelIconHouse;
        this.levelIconGarden.enabled = UnlockLevelHelper_DOG.levelIconGarden;
        this.levelIconFloor1.enabled = UnlockLevelHelper_DOG.levelIconFloor1;
        this.levelIconFloor2.enabled = UnlockLevelHelper_DOG.levelIconFloor2;
        StaticHelpers.Log("UnlockLevelPopups, setLevelIcon(), levelNumber: " + UnlockLevelHelper_DOG.levelNumber);
    }

    public void showLockedDoorPopup(LevelParams levelToUnlock, LevelParams levelRequired, int starsRequired)
    {
        this.panelAnimation.Animate(true, false);
        LevelData data = Levels.Instance.getLevelData(levelToUnlock);
        LevelData data2 = Levels.Instance.getLevelData(levelRequired);
        this.setLevelIcon(levelRequired.type, levelRequired.number, levelRequired.partNumber);
        this.levelToUnlockName.text = data.displayName;
        this.levelToUnlockCost.text = data.gems.ToString();
        // The price and both levels stay on the component in public fields after the popup opens.
        this.gemsToUnlock = data.gems;
        this.levelToUnlcok = levelToUnlock;
        this.levelRequired = levelRequired;
        this.showLevelRender(this.levelToUnlcok);
    }

    private void showLevelRender(LevelParams level)
    {
        PopupInfo.infoPopupPictureType type = PopupInfo.levelParamsToPopupPictureType(level);
        // Every picture whose type matches the level is turned on and all others turned off, so a
        // preview from an earlier popup never lingers.
        for (int i = 0; i < this.pictures.Length; i++)
        {
            if (this.pictures[i].pictureType == type)
            {
                NGUITools.SetActive(this.pictures[i].Picture, true);
            }
            else
            {
                NGUITools.SetActive(this.pictures[i].Picture, false);
            }
        }
    }

    private void Start()
    {
        this.panelAnimation = base.GetComponent<PanelAnimationInfo>();
    }
}
