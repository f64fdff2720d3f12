/*
 * Drives a component through a timed lifecycle and announces each stage to the other components on
 * its GameObject. Start gives it an id if it has none and starts a coroutine that calls OnInit,
 * waits InitTimeLength seconds plus one frame, then calls OnNormal; subclasses extend these hooks.
 */
using UnityEngine;
using System.Collections;

public class NControl : MonoBehaviour 
{
    public const string IDALL = "NC_ALL";

    public enum NState
    {
        niNone,
        niIniting,
        niNormal,
        niDeleting,
    }
    public NState State;
    public float InitTimeLength;//初始化时间
    public float DestroyTimeLength;//删除时间

    //ID部分
    public string NID;
    private static int NIDIDNUM = 10000;//NControlID(NID)自动生成管理
    protected virtual void Start()
    {
        State = NState.niNone;
        // An id set in the Inspector is kept; otherwise the shared counter gives 10001, 10002 and
        // so on.
        if (string.IsNullOrEmpty(NID))
            NID = (++NIDIDNUM).ToString();
        //初始化
        StartCoroutine(Initer());
    }

    private IEnumerator Initer()
    {
        OnInit();
        yield return new WaitForSeconds(InitTimeLength);
        yield return 1;
        OnNormal();
    }

    private IEnumerator Destroyer()
    {
        yield return new WaitForSeconds(DestroyTimeLength);
        yield return 1;
        OnDelete();
    }
    
    protected virtual void OnInit()
    {
        State = NState.niIniting;
        transform.SendMessage("ControlInit", this, SendMessageOptions.DontRequireReceiver);        
    }

    protected virtual void OnNormal()
    {
        State = NState.niNormal;
        transform.SendMessage("ControlNormal", this, SendMessageOptions.DontRequireReceiver);
    }

    protected virtual void OnDelete()
    {
        State = NState.niDeleting;
        transform.SendMessage("ControlDelete", this, SendMessageOptions.DontRequireReceiver);
    }
    //=--------method-------=
    
    public bool IsMeByID(string _id)
    {
        if (string.IsNullOrEmpty(_id))
            return false;
        // IDALL matches every control; a null or empty id matches none.
        if (_id.Equals(IDALL))
            return true;

        return _id.Equals(NID);
    }
}
