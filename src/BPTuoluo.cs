/*
 * Rocks the object about its up axis between 15 and 0 degrees on a 100-frame cycle, using DOTween
 * rotations.
 */
using UnityEngine;
using DG.Tweening;

public class BPTuoluo : MonoBehaviour
{
    public float X;
    public float Y;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 _gravity = Input.acceleration;
        _gravity = Input.mousePosition;
        
        // Frames 51–99 of each hundred aim at 15°, the rest at 0°; a new 0.2 s tween starts every
        // frame.
        if(Time.frameCount%100>50)
        {
              transform.DOLocalRotateQuaternion(Quaternion.AngleAxis(15, Vector3.up), 0.2f);
        }
        else
        {
              transform.DOLocalRotateQuaternion(Quaternion.AngleAxis(0, Vector3.up), 0.2f);
        }

    }
}
