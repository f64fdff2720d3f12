/*
 * Star level button whose only addition is a rotating active flag. The flag is shown only while
 * the level is unlocked and unfinished, and hidden when the level is locked or finished.
 */
using UnityEngine;

public class BUIMapStarLevelBtn : BUIMapBaseLevelBtn
{
    [Header("BUIMapStarLevelBtn:")]
    public BUIAnim_ContinuousRotate ActiveFlagAnim;

    public override void OnInitLevelBtn(BMLevel _LevelInfo)
    {
        base.OnInitLevelBtn(_LevelInfo);

    }

    public override void OnClick()
    {
        base.OnClick();
    }

    protected override void UnlockedButton()
    {
        base.UnlockedButton();
    }

    protected override void LockedButton()
    {
        base.LockedButton();
        if (ActiveFlagAnim != null)
        {
            ActiveFlagAnim.gameObject.SetActive(false);
        }
    }
    protected override void UnlockedFinishButton()
    {
        base.UnlockedFinishButton();
        if (ActiveFlagAnim != null)
        {
            ActiveFlagAnim.gameObject.SetActive(false);
        }
    }

    protected override void UnlockedUnfinishButton()
    {
        base.UnlockedUnfinishButton();
        if (ActiveFlagAnim != null)
        {
            ActiveFlagAnim.gameObject.SetActive(true);
        }
    }
}
