/*
 * Makes the object bob up and down on its local Y axis without end, inside a band fixed at start:
 * MaxRandomHeight above and MinRandomHeight below its first height. Start records the band and
 * calls MoveUp. MoveUp and MoveDown then hand control to each other, each starting a speed-based
 * DOTween move whose completion callback calls the other. With IsRandom each leg picks a random
 * target and speed; otherwise it runs to the band edge at the mean speed.
 */
using UnityEngine;
using DG.Tweening;

public class BUIReadySkillMoveAnim : MonoBehaviour {

    /// <summary>
    /// Band edges in local Y, set once in Start; they stay 0 until Start runs.
    /// </summary>
    private float mMaxRangeHeight = 0.0f;
    private float mMinRangeHeight = 0.0f;

    public bool IsRandom = true;
    public float MinRandomHeight = 5;//下降距离
    public float MaxRandomHeight = 5;//上升距离
    public float MinRandomSpeed = 5;//最小速度
    public float MaxRandomSpeed = 10;//最大速度

	/// <summary>
    /// 初始化
    /// </summary>
	void Start () 
    {
        // Example: starting at y = 10 with both heights 5, the band runs from 5 to 15.
        this.mMaxRangeHeight = this.transform.localPosition.y + this.MaxRandomHeight;
        this.mMinRangeHeight = this.transform.localPosition.y - this.MinRandomHeight;
        this.MoveUp();
	}
    private void MoveUp()
    {
        if (this.transform.localPosition.y < this.mMaxRangeHeight)
        {
            float mMaxRange = 0.0f;
            float mMinSpeed = 0.0f;
            // Random targets are measured from the current y rather than the band, so the range is
            // current y up to current y plus MaxRandomHeight.
            if (this.IsRandom)
            {
                //最大上升范围
                mMaxRange = Random.Range(this.transform.localPosition.y, this.transform.localPosition.y + this.MaxRandomHeight);
                //上升速度
                mMinSpeed = Random.Range(this.MinRandomSpeed, this.MaxRandomSpeed);
            }
            else
            {
                mMaxRange = this.mMaxRangeHeight;
                mMinSpeed = (this.MinRandomSpeed + this.MaxRandomSpeed) / 2;
            }
            // SetSpeedBased turns the second argument into units per second, so a longer leg takes
            // longer.
            this.transform.DOLocalMoveY(mMaxRange, mMinSpeed).SetSpeedBased().OnComplete(() =>
                {
                    this.MoveDown();
                });
        }
        else
        {
            // At or above the top bound no tween is made; control passes straight to MoveDown when it can move down.
            if (this.transform.localPosition.y > this.mMinRangeHeight)
            {
                this.MoveDown();
            }
        }
    }
    private void MoveDown()
    {
        // If both heights are zero, neither branch can tween and the object stays where it is.
        if (this.transform.localPosition.y > this.mMinRangeHeight)
        {
            float mMinRange = 0.0f;
            float mMinSpeed = 0.0f;
            if (this.IsRandom)
            {
                //最大下降范围
                mMinRange = Random.Range(this.transform.localPosition.y - this.MinRandomHeight, this.transform.localPosition.y);
                //下降速度
                mMinSpeed = Random.Range(this.MinRandomSpeed, this.MaxRandomSpeed);
            }
            else
            {
                mMinRange = this.mMinRangeHeight;
                mMinSpeed = (this.MinRandomSpeed + this.MaxRandomSpeed) / 2;
            }
            this.transform.DOLocalMoveY(mMinRange, mMinSpeed).SetSpeedBased().OnComplete(() => { this.MoveUp(); });
        }
        else
        {
            this.MoveUp();
        }
    }

    /// <summary>
    /// A false flag or a y above the top goes down, and a true flag or a y below the bottom goes
    /// up; both calls can run in one pass.
    /// </summary>
    private void RangeMove(bool _MoveUp)
    {
        if (this.transform.localPosition.y > this.mMaxRangeHeight || !_MoveUp)
        {
            this.MoveDown();
        }

        if (this.transform.localPosition.y < this.mMinRangeHeight || _MoveUp)
        {
            this.MoveUp();
        }
    }
}
