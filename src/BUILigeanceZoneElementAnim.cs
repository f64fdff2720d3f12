/*
 * Makes a UI element bob up and down with DOTween. Start fixes a band from MinRandomHeight below
 * to MaxRandomHeight above the starting local Y. MoveUp and MoveDown then call each other from
 * each tween's OnComplete, each picking a random target height and a random speed. Because of
 * SetSpeedBased, the second tween argument is a speed in units per second, not a duration.
 */
using UnityEngine;
using DG.Tweening;

public class BUILigeanceZoneElementAnim : MonoBehaviour {
    public Transform transform;


    public float MinRandomHeight = 10f;
    public float MaxRandomHeight = 25f;
    public float MinRandomSpeed = 5f;
    public float MaxRandomSpeed = 10f;
    private float mMaxRangeHeight;
    private float mMinRangeHeight;

	void Awake () {
        if (transform == null)
        {
            transform = GetComponent<Transform>();
        }
	}

    void Start()
    {
        // Example: a starting y of 100 with the default heights gives a band from 90 to 125.
        mMaxRangeHeight = transform.localPosition.y + MaxRandomHeight;
        mMinRangeHeight = transform.localPosition.y - MinRandomHeight;
        MoveUp();
    }
    void Update()
    {

    }

    private void MoveUp()
    {
        if (transform.localPosition.y < mMaxRangeHeight)
        {
            // The target can go past mMaxRangeHeight. For example, at y 120 the target can reach
            // 145. The band check only takes effect the next time MoveUp runs, and it then turns
            // straight to MoveDown.
            float mTargetHeight = Random.Range(transform.localPosition.y, transform.localPosition.y + MaxRandomHeight);
            float mTargetSpeed = Random.Range(MinRandomSpeed, MaxRandomSpeed);
            transform.DOLocalMoveY(mTargetHeight, mTargetSpeed).SetSpeedBased().OnComplete(() =>
                {
                    MoveDown();
                });
        }
        else
        {
            // With positive heights the band is not empty, so a position at or above the top is
            // also above the bottom. MoveDown therefore starts a tween instead of calling MoveUp
            // again.
            MoveDown();
        }
    }

    private void MoveDown()
    {
        if (transform.localPosition.y > mMinRangeHeight)
        {
            // The target can fall below mMinRangeHeight. MoveUp's next call then goes straight to
            // a new upward tween.
            float mTargetHeight = Random.Range(transform.localPosition.y - MinRandomHeight, transform.localPosition.y);
            float mTargetSpeed = Random.Range(MinRandomSpeed, MaxRandomSpeed);
            transform.DOLocalMoveY(mTargetHeight, mTargetSpeed).SetSpeedBased().OnComplete(() =>
                {
                    MoveUp();
                });
        }
        else
        {
            // A position at or below the bottom is under the top, so MoveUp starts a tween and the
            // recursion stops.
            MoveUp();
        }
    }

    private void RangeMove(bool _MoveUp)
    {
        if ((transform.localPosition.y > mMaxRangeHeight) || !_MoveUp)
        {
            MoveDown();
        }
        if ((transform.localPosition.y < mMinRangeHeight) || _MoveUp)
        {
            MoveUp();
        }
    }
}
