/*
 * Normal level button. It shows the level id as a label colored by lock and selection state, a
 * star display taken from the player's record, a path object, and a highest-level flag that the
 * map module's DoMove toggles.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIMapNorLevelBtn : BUIMapBaseLevelBtn
{
    [Header("BUIMapNorLevelBtn:")]
    public BUIMapLevelStar LevelStar;
    public GameObject HighestFlag;

    public Text LevelIDTx;

    public UIMapPath LevelPath;


    public override void OnInitLevelBtn(BMLevel _LevelInfo)
    {
        base.OnInitLevelBtn(_LevelInfo);

        // The label shows the raw level id. The flag starts hidden and is shown later only by
        // DoMove.
        if (LevelIDTx != null)
        {
            LevelIDTx.text = _LevelInfo.id.ToString();
        }
        SetHighestFlagState(false);
    }

    public override void OnClick()
    {
        base.OnClick();
    }


    protected override void UnlockedFinishButton()
    {
        base.UnlockedFinishButton();
        // The stars come from three flags of the player's record: AllKillEnemy, TreasureEnemy and
        // Perfect. The path object is shown only in this finished state.
        if (LevelStar != null && mMyLevelInfo != null)
        {
            LevelStar.SetStarCount(mMyLevelInfo.AllKillEnemy, mMyLevelInfo.TreasureEnemy, mMyLevelInfo.Perfect);

        }

        if (LevelPath != null)
        {
            LevelPath.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// An unlocked but unfinished level shows no stars and hides its path, as a locked level does.
    /// </summary>
    protected override void UnlockedUnfinishButton()
    {
        base.UnlockedUnfinishButton();

        if (LevelStar != null)
        {
            LevelStar.SetStarCount(false, false, false);
        }

        if (LevelPath != null)
        {
            LevelPath.gameObject.SetActive(false);
        }
    }

    protected override void UnlockedButton()
    {
        base.UnlockedButton();
        // Sets the label to the deselected color; SelectedLevelBtn is what applies the selected
        // color.
        if (LevelIDTx != null)
        {
            LevelIDTx.color = DeselectedClr;
        }
    }




    protected override void LockedButton()
    {
        base.LockedButton();

        if (LevelStar != null)
        {
            LevelStar.SetStarCount(false, false, false);
        }

        if (LevelIDTx != null)
        {
            LevelIDTx.color = LockedClr;
        }


        if (LevelPath != null)
        {
            LevelPath.gameObject.SetActive(false);
        }
    }


    public override void SelectedLevelBtn()
    {
        base.SelectedLevelBtn();

        if (LevelIDTx != null)
        {
            LevelIDTx.color = SelectedClr;
        }
    }

    public override void DeselectedLevelBtn()
    {
        base.DeselectedLevelBtn();

        if (LevelIDTx != null)
        {
            LevelIDTx.color = DeselectedClr;
        }
    }

    /// <summary>
    /// Called by the map module's DoMove to mark the level where the mover stands.
    /// </summary>
    public void SetHighestFlagState(bool _State)
    {
        if (HighestFlag != null)
        {
            // SetActive is skipped when already in the wanted state; activeSelf is checked so the
            // flag's own state is set even under an inactive parent.
            if (HighestFlag.gameObject.activeSelf != _State)
            {
                HighestFlag.gameObject.SetActive(_State);
            }
        }
    }
}
