/*
 * Destroys its own game object AliveTime seconds after Start, through a delayed Invoke of Dead.
 */
using UnityEngine;

public class BUIComEFF : MonoBehaviour {
    public ParticleSystem ParticleSys;
    public float AliveTime ;

    void Start()
    {
        Invoke("Dead" , AliveTime);
    }

    void Dead(){
        Destroy ( gameObject );
    }
}
