/*
 * Star drop that falls with growing speed, cycles through its sprites to change its star state,
 * and is eaten by the current hero once it comes within EatRange. OnEnable resets the state to
 * ssOne and the first sprite, and Live starts the falling coroutine. FixedUpdate advances sprite
 * and state together on a timer, and Update checks the distance each frame and passes the state at
 * that moment to OnBeFood. Splitting works as in the EP drop, but the pieces it spawns are
 * BGDropItem_EP drops from the "Drop" pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class BGDropItem_Star : BGDropItem
{
	private Vector3 MainPos;

	public BGItemStarState StarState;
	public float NowTime = 0;
	private SpriteRenderer mCurrentSprite;
	[SerializeField]
	public Sprite[] StateSprite;
	private int mIndex = 0;
	public SpriteRenderer StarSprite;
	public float JumpMin;
	public float JumpMax;
	public float SpeedMin;
	public float SpeedMax;
	public BGItemStarState GetStarState()
	{
		return StarState;
	}

	public void Awake()
    {
		StarSprite = transform.GetComponentInChildren<SpriteRenderer>();
	}

	private void OnEnable()
	{
		if (StarSprite == null)
			Debug.LogError("星星没有Sprite");
		StarState = BGItemStarState.ssOne;
		NowTime = 0;
		mIndex = 0;
		// Five sprites are expected; with fewer only an error is logged, and an empty array fails
		// on the next line.
		if (StateSprite.Length < 5)
			Debug.LogError("星星图片数量不够");
		StarSprite.sprite = StateSprite[mIndex];
		
	}

	[Header("循环方式")]
	public DG.Tweening.LoopType LType = DG.Tweening.LoopType.Yoyo;
	[Header("数值计算类型")]
	public Ease EaseType = Ease.InElastic;
	public float JumpPower = 0.6f;
	private float OffsetValue = 9.8f;
	public float Speed = 2f;
	protected BUHero mTarget;

	public int Count = 1;

	public float SpliteTime = 0.1f;

	public float FollowSpeed = 4;

	public Ease easeType = Ease.Linear;

	public float ChangeStateCD = 0.3f;

	private IEnumerator StarDrop()
	{
		// The initial fall speed is drawn once per coroutine, and SubRatio scales the 9.8 per
		// second acceleration, so with SubRatio 1 the speed grows by 9.8 units each second.
		float tmpSpeed = Random.Range(JumpMin,JumpMax);
		float SubRatio = Random.Range(SpeedMin, SpeedMax);
		// Loops for as long as the coroutine runs, since nothing inside the loop ends it.
		while (true)
		{
			transform.position -= Vector3.up * tmpSpeed * Time.deltaTime;
			tmpSpeed += OffsetValue * Time.deltaTime * SubRatio;
			yield return null;
		}		
	}
	protected override void Update()
	{
		if (BBase.MY == null || BBase.MY.MyHero == null)
			return;


		// Distance is measured to BGCenter.CurrentHero, not to the hero checked in the guard
		// above.
		float mDist = Vector3.Distance(transform.position, BGCenter.CurrentHero.transform.position);
		if (mDist < EatRange)
		{
			OnBeFood(BGCenter.CurrentHero, StarState);
			return;
		}
	}

	private void FixedUpdate()
    {
		// With Speed 2 and ChangeStateCD 0.3, the state changes every 0.15 seconds of fixed time.
		NowTime += Time.fixedDeltaTime * Speed;
		if (NowTime >= ChangeStateCD)
		{
			// The index wraps, then increments: with five sprites it runs 0 at enable, then 1, 2,
			// 3, 4, 1, 2 and so on, so index 0 and ssOne appear only right after OnEnable.
			if (mIndex >= StateSprite.Length - 1)
				mIndex = 0;

			mIndex++;
			StarSprite.sprite = StateSprite[mIndex];
			// Relies on the enum values following ssOne in order, one per sprite index.
			StarState = (BGItemStarState)((int)BGItemStarState.ssOne + mIndex);
			NowTime = 0;
		}
	}
	public override void Live(BDItemData _item, GameObject _MOD, bool _isroot)
	{
		base.Live(_item, _MOD, _isroot);
		if (_isroot)
		{
			MoveCenter();
		}
		// The fall starts for root and non-root drops alike.
		StartCoroutine(StarDrop());
	}

	public void InitForPrepare(Vector3 _pos, float _time)
	{
		transform.DOMove(_pos, _time).OnComplete(OnMoved);
		Prepare();
	}

	void OnMoved()
	{
		if (mState == DROPSTATE.epTracker)
			return;

		if (Data.Count > Count)
			Splite();
		MainPos = transform.position;
	}

	void MoveCenter()
	{
		Vector3 CF = BGCenter.BOUND.Center;
		Vector3 Xt = new Vector3(CF.x, transform.position.y, transform.position.z);

		Vector3 YES = BGCenter.BOUND.BottomCenter;
		if (transform.position.y < CF.y)
		{
			YES = BGCenter.BOUND.TopCenter;
		}

		Vector3 Temp = transform.position + (Xt - transform.position) * 0.3f + (YES - transform.position) * 0.1f;
	}


	protected void Splite()
	{
		int C1 = Count;
		int C2 = Data.Count - C1;
		int C3 = Data.Count - C1 - C2;
		Data.Count = Count;

		Vector3 Dir = new Vector3(Random.Range(-3f, 3f), Random.Range(-0.5f, 0.5f), 0).normalized;
		if (C2 > 0)
		{
			var tmp = BPoolMan.POOL["Drop"].Create(MOD);
			// Split pieces are EP drops, so they neither cycle states nor fall through StarDrop.
			var Drop = tmp.GetComponent<BGDropItem_EP>();

			Drop.transform.SetParent(transform.parent);
			Drop.transform.position = transform.position;
			Drop.Live(Data, MOD, false);
			Drop.Data.Count = C2;

			Drop.InitForPrepare(transform.position + Dir * 5f * (Random.Range(0f, 0.1f) + 0.1f), SpliteTime);
		}

		if (C3 > 0)
		{
			var tmp = BPoolMan.POOL["Drop"].Create(MOD);
			var Drop = tmp.GetComponent<BGDropItem_EP>();

			Drop.transform.SetParent(transform.parent);
			Drop.transform.position = transform.position;
			Drop.Live(Data, MOD, false);
			Drop.Data.Count = C3;

			Drop.InitForPrepare(transform.position + Dir * -5 * (Random.Range(0f, 0.1f) + 0.1f), SpliteTime);
		}
	}

	void OnEated()
	{
		if (Vector3.Distance(transform.position, mTarget.transform.position) > 1)
		{
			// If the target is too far away, the star goes back to falling rather than being
			// eaten.
			State = DROPSTATE.epFallDown;
			return;
		}

		ICSpeaker.SOUND.PlaySound(Mod_Sound_Eat);
		OnBeFood(mTarget, StarState);
	}

	protected override void OnHitAtHero(BUHero _hero)
	{
		// Every hero hit runs the base handling first and then the eat check.
		base.OnHitAtHero(_hero);
		OnEated();
	}
}
