/*
 * Drop that, when created as a root, either rises two units and then falls, or falls at once with
 * a slight random drift, and that only records the hero touching it. Live picks the path from
 * _itemState and sets mState, and Update moves the drop only while mState is epFallDown.
 */
using UnityEngine;
using DG.Tweening;

public class BGDropItem_normlMove : BGDropItem
{
	protected BUHero mTarget;
	public float MoveToSpeed = 8;
	public float Range = 1.5f;
	public int Count = 1;
	public ItemSTATE _itemState;
	public bool InTrriger = false;
	private Vector3 _dir;

	public enum ItemSTATE
    {
		Fixed,
		UpDown,
    }
	public override void Live(BDItemData _item, GameObject _MOD, bool _isroot)
	{
		// The position is read before base.Live, and the rise targets 2 units above it.
		Vector3 tmpPos = this.transform.position;

		base.Live(_item, _MOD, _isroot);
		if (_isroot)
		{
			// The tracker state keeps Update from moving the drop during the one-second rise.
			mState = DROPSTATE.epTracker;
			//判断创建类型，如果是往上走的话，就给它一个最大与设定的创建一个偏移量
			if (_itemState == ItemSTATE.UpDown)
            {			
				this.transform.DOMoveY(tmpPos.y + 2.0f, 1).OnComplete(() =>
				{
					mState = DROPSTATE.epFallDown;
				});

			}
			else
            {
				//设定一个偏移量参数，x,y相应减少               
				_dir = new Vector3(Random.Range(-3f, 3f), Random.Range(-0.5f, 0.5f), 0).normalized;
				mState = DROPSTATE.epFallDown;
			}
		}
		// Count mirrors the stack size of the item data.
		Count = Data.Count;
	}

	protected override void OnHitAtHero(BUHero _hero)
	{
		// Only the hero and the trigger flag are recorded; the base hit handling is not run.
		mTarget = _hero;
		InTrriger = true;
    }

	void OnEated()
	{
		if (Vector3.Distance(transform.position, mTarget.transform.position) < 2)
		{
		}		
	}


	private void Update()
	{
		if (mState != DROPSTATE.epFallDown)
			return;
		if (_itemState == ItemSTATE.UpDown)
		{
			// _dir is assigned only for Fixed drops, so here it stays zero and the drop falls
			// straight down at FallDownSpeed units per second.
			Vector3 tmp1 = this.transform.position + _dir * UnityEngine.Random.Range(0, 0.01f) + FallDownSpeed * Vector3.down * Time.deltaTime;
			this.transform.position = tmp1;
		}
        else
        {
			// Fixed drops always fall at 1 unit per second, with a per-frame jitter of at most
			// 0.01 along _dir.
			FallDownSpeed = 1;
			Vector3 tmp1 = this.transform.position + _dir * UnityEngine.Random.Range(0, 0.01f) + FallDownSpeed * Vector3.down * Time.deltaTime;
			this.transform.position = tmp1;
		}
	}
}
