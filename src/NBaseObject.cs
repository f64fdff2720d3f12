/*
 * Base component giving each object a name used for matching and a numeric handle drawn from a
 * counter shared by all instances.
 */
using UnityEngine;

public class NBaseObject : MonoBehaviour 
{
    public string Namle;

    public const string NAMLEALL = "NAMEALL";
    protected Transform mTranser;
    public Transform Transer
    {
        get { return mTranser; }
    }

    protected int mNandle;
    public int Nandle
    {
        get { return mNandle; }
    }
  
    private static int NANDLENUM = 10000;//NFrameID自动生成管理
    
    protected virtual void Awake()
    {
        // The counter is static and pre-incremented, so the first object to awake gets 10001.
        mNandle = ++NANDLENUM;
        if (string.IsNullOrEmpty(Namle))
            Namle = name;
        mTranser = transform;     
    }    
   
    public bool IsMeByNamle(string _name)
    {
        if (string.IsNullOrEmpty(_name))
            return false;
        if (_name.Equals(NAMLEALL))
            return true;
        return _name.Equals(Namle);
    }

    public bool IsMeByNandle(int _nandle)
    {
        // -1 acts as a wildcard matching every object.
        if (_nandle == -1)
            return true;
        return mNandle == _nandle;    
    }
}
