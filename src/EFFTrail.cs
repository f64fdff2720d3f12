/*
 * On Dead, detaches the trail from its parent and destroys it DeadDelay seconds later.
 */
using UnityEngine;

public class EFFTrail : MonoBehaviour
{
    public Renderer Mian;
    public float DeadDelay = 2;

    public void Dead()
    {
        this.transform.SetParent(null);
        Invoke("DestroyMe", DeadDelay);
    }

    void DestroyMe()
    {
        Destroy(this.gameObject);
    }


}
