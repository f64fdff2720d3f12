/*
 * Drop item that splits its stack into separate flying pieces and hands itself to a hero as food.
 * A root drop starts through Live. A spawned piece is moved by InitForPrepare, and when that tween
 * ends, OnMoved splits the piece again if its stack still exceeds Count. Pieces come from the
 * shared "Drop" pool and are parented beside this drop.
 */
using UnityEngine;
using DG.Tweening;

public class BGDropItem_EP : BGDropItem
{
	private Vector3 MainPos;
	protected BUHero mTarget;

	/// <summary>
	/// Stack size this drop keeps for itself when it splits; anything above it goes to a new piece.
	/// </summary>
	public int Count = 1;

	/// <summary>
	/// Duration in seconds of the tween that carries a split-off piece to its offset.
	/// </summary>
	public float SpliteTime = 0.1f;

	public float FollowSpeed = 4;

	public Ease easeType = Ease.Linear;

	public override void Live(BDItemData _item, GameObject _MOD, bool _isroot)
	{
		base.Live(_item, _MOD, _isroot);
		if (_isroot)
		{
			MoveCenter();
		}
          
    }

	public void InitForPrepare(Vector3 _pos, float _time)
	{
		// OnMoved runs only once the tween finishes, while Prepare is called right away, before
		// the move ends.
		transform.DOMove(_pos, _time).OnComplete(OnMoved);
		Prepare();
          
    }

	void OnMoved()
	{
		// A drop that is already tracking a target neither splits nor records a resting position.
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
		// Example: Count 1 and Data.Count 5 give C2 = 4, so this drop is left with 1 and one new
		// piece receives 4.
		int C1 = Count;
		int C2 = Data.Count - C1;
		int C3 = Data.Count - C1 - C2;
		Data.Count = Count;

		// The direction is mostly sideways, with x in -3..3 against y in -0.5..0.5 before
		// normalizing.
		Vector3 Dir = new Vector3(Random.Range(-3f, 3f), Random.Range(-0.5f, 0.5f), 0).normalized;
		if (C2 > 0)
		{
			var tmp = BPoolMan.POOL["Drop"].Create(MOD);
			var Drop = tmp.GetComponent<BGDropItem_EP>();

			Drop.transform.SetParent(transform.parent);
			Drop.transform.position = transform.position;
			Drop.Live(Data, MOD, false);
			Drop.Data.Count = C2;

			// The offset length is 5 × (0.1..0.2), so the piece lands 0.5 to 1 unit away from this
			// drop.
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
		// If the target is more than one unit away, the drop goes back to falling instead of being
		// eaten.
		if (Vector3.Distance(transform.position, mTarget.transform.position) > 1)
		{
			State = DROPSTATE.epFallDown;
			return;
		}
		
		ICSpeaker.SOUND.PlaySound(Mod_Sound_Eat);
		OnBeFood(mTarget);
    }
}
