using UnityEngine;
using DG.Tweening;

public class BPTTPlayerLoad :NFTest<BPlayer>
{
	protected override void DoTest ()
	{
		Owner.LoadHero();

	}
}


public class BPlayer : MonoBehaviour {

	public string CurrentHeroName;

	public string CurrentHeroLevel;

	public Vector3 initialPos=Vector3.zero;

	public PlayerInput playerInput;

	public BUHero Current;

	public float Speed;

	public float MoveYPos;

	public void LoadHero()
	{
		
		IFHeroLevelInfo level =BCHeroDict.Instance.GetHero(CurrentHeroName,CurrentHeroLevel);
		IFHero hero=BCUnitDict.Instance.Hero[level.heroid];
		GameObject go =BRResourceMan.GetMod("Hero",hero.res);
		if(go==null)
		{
			return;
		}
		GameObject clone = Instantiate(go) as GameObject;
		clone.transform.localPosition=initialPos;
		clone.transform.localRotation=Quaternion.identity;

		clone.transform.DOMoveY(MoveYPos,Speed).SetSpeedBased ();
		BUHero unit=clone.GetComponent<BUHero>();
		if(unit==null)
		{

			return;
		}
		unit.LoadInfo(hero);


		Current= unit;

	}	
	// Update is called once per frame
	void Update () {
	}

	void TouchAndMove(Transform ob)
	{
		#if UNITY_EDITOR
		if(Input.GetMouseButton(0))
		{
			Vector3 pos= Camera.main.ScreenToWorldPoint(Input.mousePosition);
			pos.z=0;
			ob.position=pos;
		}
		#else
		if(Input.touchCount>2)
		{
			Vector3 pos= Camera.main.ScreenToWorldPoint(Input.mousePosition);
			pos.z=0;
			ob.position=pos;
		}
		#endif
	}
}
