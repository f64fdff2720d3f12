/*
 * Loads a delimited text table and turns each row into a typed record. BCInfoReader picks the text
 * source, either a URL fetched through ICWebText with the Info asset as fallback, or the asset
 * alone. It splits the text into an NLTable and calls the BeforeRead, OnReadRow and OnInited hooks
 * in that order. BCInfo<T> implements those hooks: it deserializes each accepted row into a T and
 * indexes it both by key and by load order. The IF classes define the record shapes used as T.
 */
using UnityEngine;
using NL;
using System.Collections.Generic;

[System.Serializable]
public class IFRoot
{
	/// <summary>
	/// Dumps the serialized fields as tab-joined text, for logging a record.
	/// </summary>
	public override string ToString ()
	{
        return NL.NLSerialer.Serial(this).ToString('\t');
    }
}
[System.Serializable]
public class IFLevelList : IFRoot
{
    public string id;
    public string name;
    public string info;
}
[System.Serializable]
public class IFHeroLevelInfo : IFRoot
{
    public string ID;
    public string name;
    public string level;
    public string heroid;
    public string coinNeed;
    public string diamNeed;
    public string debrisNeed;
}
[System.Serializable]
public class IFUnit : IFRoot
{
    public string id;
    public string name;
    public string desc;
    public string res;
    public string icon;
    public float att;
    public float hp;
    public float ep;
    public float epadd;
    public float bodyhurt;
    public float collisionhurt;
    public float denf;
    public float lim;
    public float speed;
    public float turnspeed;
    public float facespeed;
    public float smart;
}
[System.Serializable]
public class IFPlane : IFUnit
{
    public string ap1;
    public string ap2;
    public string ap3;
    public string ap4;
    public string cp1;
    public string cp2;
}
[System.Serializable]
public class IFEnemy : IFPlane
{
    public string level;
    public string atkSpeed;
    public string movemode;
    public string drop;
    public string factor;
    public string score;
    public string beatEP;
    public string deadEP;
}
[System.Serializable]
public class IFBoss : IFEnemy
{
    public string nexthp;
    public string nextid;
}
[System.Serializable]
public class IFHero : IFUnit
{
    public string equipID;
    public string ap1;
    public string ap2;
    public string ap3;
    public string ap4;
}         
[System.Serializable]
public class IFEquipGrade : IFRoot
{
    public string level;
    public string gold;
    public string material01;
    public string amount01;
    public string material02;
    public string amount02;
    public string material03;
    public string amount03;
    public string enhanceLimit;
}           
[System.Serializable]
public class IFEquipLevel : IFRoot
{
    public string equipID;
    public string name;
    public string Intensivecontent;
    public string enchantlevel;
    public string enchantcost;
    public string atkanimation;
    public string atkinterval;
}          
[System.Serializable]
public class IFSkill : IFRoot
{
    public string ID;
    public string name;
    public string describe;
    public string rescources;
}             
[System.Serializable]
public class IFDrop : IFRoot
{
    public string levelID;
    public string firstdrop;
    public string completedrop;
    public string normaldrop;
}             
[System.Serializable]
public class IFBox : IFRoot
{
    public string ID;
    public string DropID;
    public string name;
    public string icon;
    public string overlay;
    public string propdescribe;
}           
[System.Serializable]
public class IFTips : IFRoot
{
}           
[System.Serializable]
public class IFVipMsg : IFRoot
{
    public int ID;
    public int VipLv;
    public int NeedExp;
    public string VipDesc;
    public int VipGiftId;
    public string Res;
    public string Spend;
}            

[System.Serializable]
public class IFExchangeOrder : IFRoot
{
    public int ID;
    public int Viplv;
    public int Diamond;
    public int Gold;
    public int Fuel;
}               

[System.Serializable]
public class IFMarkGoods : IFRoot
{
    public string IdentityID;
    public int GoodsType;
    public int GoodsId;
    public string GoodsName;
    public int Cost;
    public int ExchangeValue;
    public string Res;
}              
[System.Serializable]
public class IFAchievement : IFRoot
{
    public int ID;
    public string Name;
    public int Type;
    public string Desc;
    public int Next;
    public int ConditionValue;
    public string Res;
    public int GiftID;
    public int CollectionType;
}
[System.Serializable]
public class IFDaily : IFRoot
{
    public int ID;
    public string Name;
    public int Type;
    public string Desc;
    public int ConditionValue;
    public int Grade;
    public string Res;
    public int GiftID;
    public int CollectionType;
}
[System.Serializable]
public class IFGift : IFRoot
{
    public int ID;
    public int GiftID;
    public string ItemGroup;
    public string Odds;
}         
[System.Serializable]
public class IFOutlineData : IFRoot
{
    public int ID;
    public int OutlineMapID;
    public int OutlineMapLevel;
    public int NextLevel;
    public int UnlockType;
    public int UnlockCondition;
    public int UnlockFightID;
    public int FightingTime;
    public string VipSubTimeCoefficient;
    public int FinishFightCostPerMinute;
    public int FightingCost;
    public int GiftID;
}
[System.Serializable]
public class IShopItemData : IFRoot
{
    public int ID;
    public int ShopType;
    public int ItemID;
    public int CurrencyType;
    public int UnitPrice;
}

[System.Serializable]
public class ILeaderBoardGiftInfo : IFRoot
{
    public int ID;
    public int Rank;
    public int RankingGiftID;
    public int CombatPointGiftID;
    public int KillingCountGiftID;
}

public class IFEventInfo : IFRoot
{
    public int ID;
    public int EventType;
    public int EventActiveType;
    public string Desc;
    public string SoundRes;
    public string CharacterRes;
    public int NextEventID;
}
public class IFEventStepInfo : IFRoot
{
    public int ID;
    public int EventType;
    public int EventID;
    public int StepID;
    public string Conversations;
}
public class IFFightManualInfo : IFRoot
{
    public int ID;
    public string ManualTitle;
    public string ManualDesc;
}
public class IFYdmmInfo : IFRoot
{
    public int ID;
    public string Name;
    public string PayCode;
}
/// <summary>
/// Subclasses get their data only through the three virtual hooks, so all table handling stays in
/// this class.
/// </summary>
public class BCInfoReader : MonoBehaviour {

	public TextAsset	Info;
	public bool			UseWebText;
	public string		URL;
	/// <summary>
	/// Column name used as the row key. When it is empty, Read sets it to the table's first column,
	/// and that value is kept for later reads.
	/// </summary>
	public string		Key = string.Empty;
	public bool			AutoRead = true;
	/// <summary>
	/// Picks the column separator. Any value other than csTab or csComma leaves the table null, so
	/// Read returns after BeforeRead without loading rows.
	/// </summary>
	public BCCharSplite	CharSplite;
	/// <summary>
	/// Row count of the last parsed table, including rows that OnReadRow rejects, so it can exceed
	/// Count.
	/// </summary>
	public int			CountLoaded;

    /// <summary>
    /// With AutoRead off, nothing loads until other code calls Init.
    /// </summary>
    protected virtual void Start()
	{
		if (AutoRead) {
			Init ();	
			}
	}
	/// <summary>
	/// The web path finishes later in OnWebResult, after the download completes. Otherwise the Info
	/// asset is parsed at once, before Init returns.
	/// </summary>
	public void Init()
	{
		if (UseWebText && string.IsNullOrEmpty(URL) == false) {
			ICWebText _web = GetComponent<ICWebText>();
			// Reuses an ICWebText already on the object, or adds one.
			if (_web == null) { _web = gameObject.AddComponent<ICWebText>(); }
			if (_web != null) {  _web.Load(URL, OnWebResult); }
		}
		else 
		{ 
			// Info must be assigned here. Bundled text is read as ASCII, while downloaded text is
			// read as UTF8.
			Read(Info.text, System.Text.Encoding.ASCII); 
			}
	}
	void OnWebResult(bool _success, string _text)
	{
		// A failed download falls back to the bundled Info asset, so Info must also be set when
		// UseWebText is on.
		if (_success) {
			Read(_text, System.Text.Encoding.UTF8);
		} 
		else 
		{
			Read(Info.text, System.Text.Encoding.ASCII); 
		}
	}

	void Read(string _text, System.Text.Encoding _encode)
	{
        // BeforeRead runs before the empty-text check, so old rows are cleared even when nothing
        // new is parsed, and OnInited is then skipped.
        BeforeRead();

        if (string.IsNullOrEmpty(_text))
        { return ; }
		// This is a static setting, so each reader overwrites the value the previous reader left.
		NLTextFile.DefaultEncode = _encode;
		NLTable _talbe = null;
		switch (CharSplite) {
		case BCCharSplite.csTab:
			_talbe = new NLTable (_text,'\n','\t');
			break;
		case BCCharSplite.csComma:
			_talbe = new NLTable (_text,'\n',',');
			break;
		}
		if (_talbe == null) { return; }
		CountLoaded = _talbe.Rows.Count;
		if (string.IsNullOrEmpty (Key)) {
			Key = _talbe.GetColumn (0);
		}
		string _key = string.Empty;
		// For each row, the key column is read as a string and the row is converted to an NLIni
		// for OnReadRow. The hook's return value is not used here.
		for (int _c = 0; _c < _talbe.Rows.Count; _c ++) {
			_key = _talbe.Rows[_c][Key].AsString;
			NLIni _ini = _talbe.Rows[_c].ToIni();
            OnReadRow(_key, _ini);
		}
        // Runs only after a full parse, never on empty text or an unknown separator.
        OnInited();
    }
    protected virtual void BeforeRead()
    {

    }
    protected virtual void OnInited()
    {

    }
    protected virtual bool OnReadRow(string _key, NLIni _ini)
    {
        return true;
    }
}
/// <summary>
/// mList gives lookup by key and mKeyList keeps load order. Both always receive the same keys
/// together, so the int indexer returns rows in file order.
/// </summary>
public class BCInfo<T> : BCInfoReader where T : IFRoot , new()
{
    protected Dictionary<string, T> mList = new Dictionary<string, T>();
    protected List<string> mKeyList = new List<string>();

    /// <summary>
    /// Counts accepted rows only, so it can be less than CountLoaded.
    /// </summary>
    public int Count
    {
        get { return mList.Count; }
    }
    protected override void BeforeRead()
    {
        mList.Clear();
        mKeyList.Clear();
    }
    /// <summary>
    /// Rejects empty keys, repeated keys and rows that DeSerial turns into null. For rows keyed
    /// "1", "1", "2", Count is 2, the first "1" row is kept, and this[1] is the "2" row.
    /// </summary>
    protected override bool OnReadRow(string _key, NLIni _ini)
    {   
        if (string.IsNullOrEmpty(_key)) { return false; }
        if (mList.ContainsKey(_key) || mKeyList.Contains(_key)) { return false; }
        T _item = NLSerialer.DeSerial<T>(_ini);
        if (_item == null) { return false;}
        mList.Add(_key, _item);
        mKeyList.Add(_key);
        return true;
    }

    /// <summary>
    /// Returns null for an unknown key instead of throwing.
    /// </summary>
    public T this[string _key]
    {
        get
        {
            if (mList.ContainsKey(_key))
            {
                return mList[_key];
            }
            return null;
        }
    }
    /// <summary>
    /// The index is the position in load order. An index outside 0..Count-1 throws from the list.
    /// </summary>
    public T this[int index]
    {
        get { string  key = mKeyList[index]; return mList[key]; }
    }
}
