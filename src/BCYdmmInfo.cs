/*
 * Looks up an IFYdmmInfo by name through the inherited indexer, and returns null without a lookup
 * when mList is null or empty.
 */
using System;

public class BCYdmmInfo :  BCInfo<IFYdmmInfo>
{

	public BCYdmmInfo()
	{
	}

    protected override void Start()
    {
        base.Start();
    }

    public IFYdmmInfo GetMmydInfo(string _Name)
    {
        IFYdmmInfo _YdmmInfo = null;
        if (mList == null || mList.Count <= 0)
        {
            return _YdmmInfo;
        }
        _YdmmInfo = this[_Name];
        return _YdmmInfo;
    }
}
