/*
 * Holds item groups keyed by drop type.
 */
using System.Collections.Generic;
using UnityEngine;

public class BGlevelDrop {

	public enum DropType
    {
		OneDrop,			//武宿灵兽蛋
        StarDrop,			//星星
		Drop,               //一组道具
		ScoreDrop,          //积分道具
		Achievementdrop,    //成就道具
	}

	public Dictionary<DropType, BDItemGroup> Drops = new Dictionary<DropType,BDItemGroup>();


	public BDItemGroup this[DropType _type]
    {
        get
        {
			// A missing type returns null instead of throwing, and BGDropMan.AddDrop ignores a
			// null group.
			if (Drops.ContainsKey(_type))
				return Drops[_type];
			else return null;
        }
    }
}
