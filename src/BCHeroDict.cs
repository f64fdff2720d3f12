/*
 * Hero level table with a static Instance set in Awake. GetHero scans every loaded row and returns
 * the first one whose name and level both match, or null when none do.
 */
using UnityEngine;

public class BCHeroDict : BCInfo<IFHeroLevelInfo> {

	public static BCHeroDict Instance;

	void Awake()
	{
		Instance = this;
	}

    protected override void Start()
    {
        base.Start();
        InitHeroList();
    }

    public IFHeroLevelInfo GetHero(string _name,string _level)
    {
        foreach (var _i in mList.Values)
        {
            if (_i.name == _name && _i.level == _level)
            {
                return _i;
            }
        }
        return null;
    }

	private void InitHeroList()
	{
    }

}
