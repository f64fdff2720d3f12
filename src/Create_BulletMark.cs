/*
 * Spawns a bullet mark effect and plays its sound once, delayTime seconds after the object starts.
 */
using System.Collections;
using System.Collections.Generic;
using NL.U3D.UI.WindowFram;
using UnityEngine;

public class Create_BulletMark : MonoBehaviour {
    public EFF_BulletMark Mod_EFF_BulletMark;
    public ICSoundEFF Mod_Sound_BulletMark;

    public float delayTime = 0;

	void Start () {
        StartCoroutine(CreateBulletMark());
	}


    IEnumerator CreateBulletMark()
    {
        
        yield return new WaitForSeconds(delayTime);
        if (Mod_EFF_BulletMark)
        {
            // The effect becomes a child at this object's origin with no rotation and unit scale,
            // so it follows this transform; either prefab may be left empty.
            var eff = Instantiate(Mod_EFF_BulletMark);
            eff.transform.SetParent(transform);
            eff.transform.localPosition = Vector3.zero;
            eff.transform.localRotation = Quaternion.identity;
            eff.transform.localScale = Vector3.one;
        }

        if (Mod_Sound_BulletMark)
        {
            ICSpeaker.SOUND.PlaySound(Mod_Sound_BulletMark);
        }
    }
	
	void Update () {
		
	}
}
