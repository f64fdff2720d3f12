/*
 * Finds enemy units near an object by enabling a trigger circle for ScanLife seconds, then
 * disabling it for ScenSycle seconds, in a loop. Each scan clears mObjects, then collects the
 * owning BUUnit of every entering BUBody, skipping its own unit, duplicates and friendly camps.
 * The list keeps its contents until the next scan begins. AddRadar only configures; scanning
 * starts when Reset is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(CircleCollider2D))]
public class BPRadar : MonoBehaviour {
    public float ScenSycle = 1f;
    public float RadarSize = 4f;
    public float ScanLife = 0.3f;
    public int ObjectMax = 2;
    public List<BUUnit> mObjects = new List<BUUnit>();

   
    protected CircleCollider2D mCollider;
    public BUCamp.CampType  SelfCamp;
    public IEnumerator Radarer()
    {

        mCollider = GetComponent<CircleCollider2D>();

        while (true)
        {

            mCollider.radius = RadarSize;
            mCollider.isTrigger = true;
            mCollider.enabled = true;
            mObjects.Clear();
            yield return new WaitForSeconds(ScanLife);
            mCollider.enabled = false;     
            yield return new WaitForSeconds(ScenSycle);
        }
        yield break;
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
            BUBody _body = collision.GetComponent<BUBody>();
            if (_body !=null) {
                if (_body.Owner.gameObject == gameObject) {return;}
                if (mObjects.Contains(_body.Owner)) {return;}
                if (!BUCamp.CampFriend(_body.Owner.Camp, SelfCamp)) {
                    mObjects.Add(_body.Owner);
                }
              
            }      
        // Reaching the cap ends this scan early; with ObjectMax 2, the second enemy found disables
        // the collider.
        if (mObjects.Count >= ObjectMax)
        {
            mCollider.enabled = false;
        }


    }
  
    public BPRadar Reset()
    {
        StopAllCoroutines();
        StartCoroutine(Radarer());

        return this;
    }
    public static BPRadar AddRadar(Transform _parent, int _max, float _size, BUCamp.CampType _self)
    {
        // Reuses any BPRadar on the parent or its children, else creates a child named Radar at
        // the parent's origin.
        BPRadar _radar = _parent.GetComponentInChildren<BPRadar>();
        if (_radar == null)
        {
            GameObject _child = new GameObject("Radar");
            _child.transform.SetParent(_parent);
            _child.transform.localPosition = Vector3.zero;
            _child.transform.localRotation = Quaternion.identity;
            _radar = _child.gameObject.AddComponent<BPRadar>();
        }
        // Copying the layer makes the trigger follow the same layer collision settings as the
        // parent.
        _radar.gameObject.layer = _parent.gameObject.layer;
        _radar.SelfCamp = _self;
        _radar.ObjectMax = _max;
        _radar.RadarSize = _size;
        
       
        return _radar;
    }
}
public class BPRadarTTTT : NFTest<BUUnit>
{
    protected override void DoTest()
    {
        BPRadar.AddRadar(Owner.transform, 4, 4, Owner.Camp);
    }
}
