using UnityEngine;

/// <summary>
/// In Awake, takes the nearest T on this object or on its parents.
/// </summary>
public class BASub<T> : MonoBehaviour where T : MonoBehaviour
{
    public T Owner;
    protected virtual void Awake()
    {
        Owner = transform.GetComponentInParent<T>();
    }
}
