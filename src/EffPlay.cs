/*
 * Spawns one copy of eff_Mod as a child on Start, lined up with this object.
 */
using UnityEngine;

public class EffPlay : MonoBehaviour
{
    public GameObject eff_Mod;

    void Start()
    {
       
        if (eff_Mod)
        {
            GameObject obj = GameObject.Instantiate(eff_Mod);
            obj.transform.SetParent(this.transform);
            // Resets the local transform so the copy sits at this object's origin with its own
            // rotation and scale.
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.localScale = Vector3.one;
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
