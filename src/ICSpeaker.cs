/*
 * Gives static access to a sound player and a music player. Awake takes the ones found on this
 * object or its children, and each property creates a new GameObject with the component when none
 * is set.
 */
using UnityEngine;

public class ICSpeaker : MonoBehaviour
{
    public static ICSoundPlayer mSOUND;
    public static ICMusicPlayer mMUSIC;
    // Use this for initialization
    void Awake()
    {
        // Overwrites both statics on every Awake, with null if this object has no such child.
        mSOUND = this.GetComponentInChildren<ICSoundPlayer>();
        mMUSIC = this.GetComponentInChildren<ICMusicPlayer>();
    }

    public static ICSoundPlayer SOUND
    {
        get
        {
            if(null == mSOUND)
            {
                GameObject _g = new GameObject("SOUND");
                mSOUND = _g.AddComponent<ICSoundPlayer>();
            }
            return mSOUND;
        }
    }

    public static ICMusicPlayer MUSIC
    {
        get
        {
            if (null == mMUSIC)
            {
                GameObject _g = new GameObject("MUSIC");
                mMUSIC = _g.AddComponent<ICMusicPlayer>();
            }
            return mMUSIC;
        }
    }
}
