/*
 * Turns a serialized 2D point into a world position according to its BPSpaceType, relative to an
 * object and optionally a target. BPSpace itself passes a screen point through unchanged.
 */
using UnityEngine;
using System;

public enum BPSpaceType
{
    stNone = 0,
    stWordPoint,
    stLocalPoint,
    stWorldDirection,
    stLocalDirection,
    stSpaceOn,
    stSpaceByMirror,
    atAllMyMirror,
    stByTargetPoint,
}
[Serializable]
public class BPSapcePoint
{
     public BPSpaceType Type;
     public Vector2 P;
     public float L;
     public Vector3 AsPoint
     {
         get
         {
             return P;
         }
     }
   
     public Vector3 WorldPoint(Transform _self, Transform _target)
     {
         Vector3 _p = P;
         Vector3 _dir = P.normalized;
         _p.z = _self.position.z;
         switch (Type) {
             case  BPSpaceType.stWordPoint:
                 return _p;
             case BPSpaceType.stLocalPoint:
                 return _self.TransformPoint(_p);
             case BPSpaceType.stWorldDirection:
                 // Offset of length L along P: P (3, 4) with L 2 adds (1.2, 1.6) to this object's
                 // position.
                 _dir = P.normalized * L;
                 return _self.position + _dir;
             case BPSpaceType.stLocalDirection:
                 _dir = _self.TransformDirection(_dir) * L;
                 return _self.position + _dir;
             case BPSpaceType.stSpaceOn:
                 // Both coordinates set gives a fixed point; a zero x or y takes that coordinate
                 // from this object; both zero gives this object's position.
                 if (P.x != 0 && P.y != 0) { return _p; }
                 if (P.x == 0) { return new Vector3(_self.position.x, P.y, _self.position.z); }
                 if (P.y == 0) { return new Vector3(P.x, _self.position.y, _self.position.z); }
                 return _self.position;

             case BPSpaceType.stSpaceByMirror:
                 if (P.x != 0 && P.y != 0) { return _p; }
                 if (P.x == 0) { return new Vector3(_self.position.x, P.y, _self.position.z); }
                 // Positive P.x picks the same side of x = 0 as this object, negative the opposite
                 // side: P (5, 0) with the object at x = -2 gives x = -5.
                 if (P.y == 0) {
                     float _x = Mathf.Abs(P.x);

                     if (P.x > 0) {
                         if (_self.position.x < 0) {
                             _x *= -1;
                         }
                     } else {
                         if (_self.position.x > 0) {
                             _x *= -1;
                         }
                     }
                     return new Vector3(_x, _self.position.y, _self.position.z);
                 }
                 return _self.position;
             case BPSpaceType.atAllMyMirror:
                 // Mirrors P into this object's quadrant: P (2, 3) with the object at (-1, 4)
                 // gives (-2, 3, 0).
                 float _xaa = (_self.position.x > 0) ? P.x : -1 * P.x;
                 float _yaa = (_self.position.y > 0) ? P.y : -1 * P.y;
                 return new Vector3(_xaa, _yaa, 0);
             case BPSpaceType.stByTargetPoint:
                 return _target.position + _p;

         }
        // Types without a case, including stNone, give P at z = 0.
        return P;

     }
     public Vector3 WorldPoint(IBAITargeted _self)
     {
         return WorldPoint(_self.GetTransform(), _self.GetTarget());

     }
}
public class BPSpace : MonoBehaviour {
    public float Z;
    public Camera SpaceCamera;

    

    public Vector3  ScreenToSpace(Vector2 _p)
    {
        return _p;
    }

}
