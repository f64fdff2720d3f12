/*
 * Remembers the NSLifeTime's starting TimeLife and, each time the object is enabled, restores that
 * value and restarts the timer.
 */
using UnityEngine;

public class NSEnableLifeTime : MonoBehaviour
{

    public NSLifeTime liftTime;

    public float initLiftTime;

    void Awake()
    {
        liftTime = GetComponent<NSLifeTime>();
        initLiftTime = liftTime.TimeLife;
    }

    void OnEnable()
    {
        if (liftTime)
        {
            liftTime.TimeLife = initLiftTime;
            liftTime.Start();
        }
    }

}
