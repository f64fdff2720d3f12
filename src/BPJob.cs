/*
 * Runs one configured action when a trigger fires: enabling, disabling, Start or OnDestroy, or
 * repeatedly every HowMuch seconds or every HowMuch units travelled. The repeating triggers run as
 * coroutines started in OnEnable and stopped in OnDisable. DoJob applies the count cap and
 * dispatches to destroy itself, clone WHO, destroy WHO, toggle WHO's active state or broadcast
 * Message to WHO.
 */
using UnityEngine;
using System.Collections;

public class BPJob : MonoBehaviour
{
    public enum EventType
    {
        etOnActive = 0,
        etOnDisactive,
        etOnStart,
        etOnDestroy,
        etTimeDuration = 11,
        etDistance,
    }
    public enum JobType
    {
        stNone = 0,
        stDestroySelf = 1,
        stCreateSome = 11,
        stDestroySome,
        stActiveSome = 21,
        stDisactiveSome,   
              
        stMessage = 101,
    }
    public EventType JobEvent;          //任务触发机制
    public float HowMuch;               //持续或移动距离
    public JobType Job;                 //任务内容
    public GameObject WHO;              //具体做某件事
    public string Message;
    /// <summary>
    /// Above zero, DoJob stops acting after this many calls; mJobCount is never reset, so the cap
    /// spans every enable cycle.
    /// </summary>
    public int JobMaxCount = 0;
    protected int mJobCount=0;

    protected Transform mOwnerTransform=null;
    private void Start()
    {
        if (JobEvent == EventType.etOnStart)
        {
            DoJob();
        } 
    }
    private void OnDestroy()
    {
        if (JobEvent == EventType.etOnDestroy) {
            DoJob();
        } 
    }
    protected void RequestOwnerTransformSet( Transform _owner)
    {
        mOwnerTransform = _owner;
    }
    private void OnEnable()
    {
        if (JobEvent == EventType.etOnActive) {
            DoJob();
        }
        if (JobEvent == EventType.etTimeDuration) {
            // Stopping first keeps a repeated enable from running two timers at once.
            StopAllCoroutines();
            StartCoroutine(TimeRuner());
        }
        if (JobEvent == EventType.etDistance) {
            StopAllCoroutines();
            StartCoroutine(DistanceRuner());
        }
    }
    private void OnDisable()
    {
        StopAllCoroutines();
        if (JobEvent == EventType.etOnDisactive) {
            DoJob();
        }
      
    }

    IEnumerator DistanceRuner()
    {
        Vector3 _PosLast = transform.position;
        while (JobEvent == EventType.etDistance)
        {
            // Polls every 0.02 s until the straight-line distance from the last trigger point
            // reaches HowMuch; with HowMuch 2 it fires once the object is 2 units from where it
            // last fired, and with HowMuch 0 or less it fires every frame.
            while (Vector3.Distance(transform.position,_PosLast) < HowMuch)
            {
                yield return new WaitForSeconds(0.02f);
            }
            DoJob();
            _PosLast = transform.position;

            yield return 1;
        }
        yield break;
    }

    IEnumerator TimeRuner()
    {
        // Fires every HowMuch seconds; the loop ends if JobEvent is switched to another value.
        while (JobEvent == EventType.etTimeDuration)
        {
            yield return new WaitForSeconds(HowMuch);
            DoJob();
        }
        yield break;
    }
   
    private void DoJob()    {
        if (JobMaxCount > 0 && mJobCount >= JobMaxCount)
        {
            return;
        }
        switch (Job)
        {
            case JobType.stDestroySelf:
                DoJobDestroySelf();
                break;
            case JobType.stCreateSome:
                DoJobCreate();
                break;
            case JobType.stDestroySome:
                DoJobDestroy();
                break;
            case JobType.stActiveSome:
                DoJobActive(true);  
                break;
            case JobType.stDisactiveSome:
                DoJobActive(false);  
                break;
            case JobType.stMessage:
                DoJobMessage();
                break;
           
        }
        // Counted even when Job is stNone, which has no case.
        mJobCount++;

    }
    private void DoJobDestroySelf()
    {
        Destroy(gameObject);
    }
    private void DoJobCreate()
    {
        if (WHO != null)
        {
            // The clone takes this object's position and facing, and is parented under the owner
            // transform when one was set.
            GameObject _new = Instantiate(WHO) as GameObject;
            if (mOwnerTransform != null)
            {
                _new.transform.SetParent(mOwnerTransform);
            }
            _new.transform.position = transform.position;
            _new.transform.up = transform.up;

            
        }
    }
    private void DoJobDestroy()
    {
        if (WHO != null && WHO.activeInHierarchy)
        {
            Destroy(WHO);
        }
    }
    private void DoJobActive(bool _active)
    {
        if (WHO != null)
        {
            if (_active && !WHO.activeSelf)
            {
                WHO.SetActive(true);
            }
            if (!_active && WHO.activeSelf)
            {
                WHO.SetActive(false);
            }
        }
    }
    private void DoJobMessage()
    {
        if (WHO != null && WHO.activeInHierarchy)
        {
            // Calls the method named Message on every script of WHO and its children, with no
            // error if none defines it.
            WHO.BroadcastMessage(Message, SendMessageOptions.DontRequireReceiver);
        }
    }
}
