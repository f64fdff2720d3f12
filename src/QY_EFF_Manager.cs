/*
 * Provides a shared root transform for effects, creating an object named "[EFF_Root]" with this
 * component on first access if none exists.
 */
using UnityEngine;

public class QY_EFF_Manager : MonoBehaviour
{

    static QY_EFF_Manager instance;
    public static Transform root{
        get{
            if(instance == null){
                GameObject obj = new GameObject("[EFF_Root]");
                instance = obj.AddComponent<QY_EFF_Manager>();
            }
            return instance.transform;
        }
    }

    // Use this for initialization
    public void Awake()
    {
        // An instance placed in the scene claims the root when it wakes, replacing any earlier
        // one.
        instance = this;
    }

}
