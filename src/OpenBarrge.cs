using UnityEngine;

/// <summary>
/// Turns toward the hero within 5 units and opens every barrage once.
/// </summary>
public class OpenBarrge : MonoBehaviour {

	public BBarrage[] BBOPEN;
	public BUEnemy Enemy;
	public bool isTrue=true;
	public float Speed=50;
	// Use this for initialization
	void Start () {
		Enemy=GetComponent<BUEnemy>();
	}
	
	public void OnEnable () {
		// Enemy is set in Start, which runs after the first OnEnable, so fetch it here when missing.
		if (Enemy == null) Enemy = GetComponent<BUEnemy>();
		Enemy.NowHP = Enemy.MaxHP;	}
	void Update () {
		if (BBase.MY.NowMyRole.NowFighter == null || BBase.MY.NowMyRole.NowFighter.Hero == null) return;
		if(Vector3.Distance (transform.position, BBase.MY.NowMyRole.NowFighter.Hero.transform.position)<5){
			RotateTo(BBase.MY.NowMyRole.NowFighter.Hero.transform.position-transform.position);
			if(isTrue){
			for(int i=0;i<BBOPEN.Length;i++){

					BBOPEN[i].Open();
						// isTrue is cleared after the last barrage, so opening happens only once
						// per component.
						if(i>=BBOPEN.Length-1){
							isTrue=false;
						}

				}

			}
		}

	}
	void RotateTo(Vector3 _dir){
		// Only the z angle is kept, so the turret turns in the 2D plane at Speed degrees per
		// second.
		Vector3 _t = Quaternion.RotateTowards(transform.rotation,Quaternion.FromToRotation(Vector3.up,_dir),Speed*Time.deltaTime).eulerAngles;
		_t.x=0;
		_t.y=0;
		
		transform.eulerAngles=_t;
	}
}
