/*
 * Each time it is enabled, it randomly shows or hides every listed enemy and skips null entries.
 * Random.Range(1,10) on ints yields 1 to 9, and values of 2 or more show the enemy, which happens
 * about 8 times in 9. Shown enemies are refilled to MaxHP. Awake keeps the first instance as the
 * static instance.
 */
using UnityEngine;

public class MapEnemyLives : MonoBehaviour {
	public BUEnemy[] Enemy;

	public static MapEnemyLives instance;
	public int Temp;
	public void Awake()
	{ 
		if (instance == null) {
			instance = this;
		}
	}
	// Use this for initialization
	void Start () {


	}
	 
	public void OnEnable(){
		Resets ();
	}
	public void Resets(){
		for(int i=0;i<Enemy.Length;i++){
			Temp=Random.Range(1,10);
				if(Temp>=2){
				if(Enemy[i]!=null){
					Enemy[i].gameObject.SetActive(true);
					Enemy[i].NowHP=Enemy[i].MaxHP;	
				}

			}else{
				if(Enemy[i]!=null){
					Enemy[i].gameObject.SetActive(false);
				}
				}
		}
	}
	// Update is called once per frame
	void Update () {
	}
}
