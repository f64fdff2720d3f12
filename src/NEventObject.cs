/*
 * Clickable object whose CanEnvent property routes through virtual hooks; here it always reads
 * true and ignores writes.
 */
using UnityEngine;

/// <summary>
/// 可点击的对象，，该GameObject必然拥有一个Collder结合。
/// NEventObject,约定要求：不能在任何子节点上附带任何Collider;
/// </summary>
public class NEventObject : NVisibleObject 
{

    public bool CanEnvent
    {
        get { return GetCanEnvent(); }
        set { SetCanEnvent(value); }
    }


    protected virtual bool GetCanEnvent()
    {
        return true;
    }

    protected virtual void SetCanEnvent(bool _can)
    {
        
    }
}
