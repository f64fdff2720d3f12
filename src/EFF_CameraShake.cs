/*
 * Starts a camera shake with this component's settings each time it is enabled, provided a
 * CameraShake instance exists.
 */
using UnityEngine;
using DemoProject.CameraCtrl.CamShake;

public class EFF_CameraShake : MonoBehaviour
{
	public Vector3 RotationAmount;
	public float Decays;
	public bool MulitplyByTime;
    public int ShakeCount = 1;
    public Vector3 ShakeAmount = new Vector3(0.5f, 0.5f, 0);
    public float Distance = 0.1f;
    public float Speed = 25;
	public bool test;

    void OnEnable()
    {
        if (CameraShake.instance != null)
        {
            CameraShake.instance.DoShake(ShakeCount, ShakeAmount, RotationAmount, Distance, Speed, Decays, MulitplyByTime);
        }
    }

    void FixedUpdate()
    {
        // Setting test fires one more shake on the next physics step, then clears itself.
        if (test)
        {
            CameraShake.instance.DoShake(ShakeCount, ShakeAmount, RotationAmount, Distance, Speed, Decays, MulitplyByTime);
            test = false;
        }
    }
}
