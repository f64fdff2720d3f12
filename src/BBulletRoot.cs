/*
 * Lazily creates one "[BulletRoot]" GameObject that carries this component and shares its
 * transform as a common parent. A copy already placed in the scene registers itself in Awake
 * instead.
 */
using UnityEngine;

public class BBulletRoot:MonoBehaviour {
	static BBulletRoot instance;
	public static Transform root{
		get{
			if(instance==null){
				GameObject _ob=new GameObject("[BulletRoot]");
				instance=_ob.AddComponent<BBulletRoot>();
			}
			return instance.transform;
		}
	}
	public void Awake(){
		instance=this;
	}
	public void Update(){
	}
}
