using UnityEngine;

/// <summary>
/// Test harness attached beside a component of type T; pressing Key runs DoTest against that
/// component.
/// </summary>
public class NFTest<T> : MonoBehaviour where T : MonoBehaviour
{
    public KeyCode Key;

    protected T Owner;

    // Use this for initialization
    void Awake()
    {
        Owner = transform.GetComponent<T>(); 
    }

    // Update is called once per frame
    void Update()
    {
        // Owner stays null when no T sits on this same object, and then keys are ignored.
        if (Owner == null)
        {
            return;
        }

        if (Input.GetKeyDown(Key))
        {
            DoTest();
        }
    }

    protected virtual void DoTest()
    { 
    }
}
