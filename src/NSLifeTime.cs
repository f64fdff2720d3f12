/*
 * Schedules EndAction to run TimeLife seconds after Start; a negative TimeLife schedules nothing,
 * so the end action never fires.
 */
using UnityEngine;

public class NSLifeTime : MonoBehaviour {

    public float TimeLife;
    public NSAction EndAction;
    // Use this for initialization
    public void Start()
    {
        if (TimeLife >= 0)
        {
            Invoke("EndTime", TimeLife);
        }
    }


    void EndTime()
    {
        if (EndAction != null)
        {
            EndAction.Action();
        }
    }

}
