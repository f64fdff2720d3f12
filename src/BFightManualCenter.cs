using UnityEngine;
using System.Collections.Generic;
using NL;

/// <summary>
/// One manual: its title and its pages keyed by page number.
/// </summary>
public class BFightManualData
{
	public int ManualId;
	public string ManualTitle;
	public Dictionary<int, string> ManualInfoDic;
}

/// <summary>
/// Builds the manual lookup from ManualInfo at Start, or on first query if it is still empty.
/// </summary>
public class BFightManualCenter : MonoBehaviour {
	
	public BFightManualInfo ManualInfo;  //战斗说明数据类
	private Dictionary<int, BFightManualData> mFightManualDic;
	
	void Start () 
	{
		InitFightManulDic();
	}

	private void InitFightManulDic()
	{
		// Without ManualInfo the dictionary stays null, and the lookups below then throw on null.
		if(ManualInfo == null)
		{
			return;
		}
		if(mFightManualDic == null)
		{
			mFightManualDic = new Dictionary<int, BFightManualData>();
		}
		mFightManualDic.Clear();
		for(int i = 0; i < ManualInfo.Count; i++)
		{
			IFFightManualInfo _Info = ManualInfo[i];
			if(_Info != null)
			{
				BFightManualData _Data = new BFightManualData();
				_Data.ManualId = _Info.ID;
				_Data.ManualTitle = _Info.ManualTitle;
				_Data.ManualInfoDic = ParseManualInfo(_Info.ManualDesc);
				// Duplicate manual ids throw on Add.
				mFightManualDic.Add(_Info.ID, _Data);
			}
		}
	}

	/// <summary>
	/// ManualDesc holds "page=text" pairs split by ';'. A page that does not parse becomes 0, and a
	/// repeated page throws.
	/// </summary>
	private Dictionary<int, string> ParseManualInfo(string _InfoList)
	{
		Dictionary<int, string> _InfoDic = new Dictionary<int, string>();
		NL.NLIni ini = new NL.NLIni (_InfoList, ';');
		var kvps = ini.AsArray;
		for(int i = 0; i < kvps.Length; i++)
		{
			int _id = 0;
			string _Info = string.Empty;
			int.TryParse(kvps[i].Key, out _id);
			_Info = kvps[i].Value.AsString;
			_InfoDic.Add(_id, _Info);
		}
		return _InfoDic;
	}

	/// <summary>
	/// Determines whether this instance is contain manual info identifier the specified _Id.
	/// </summary>
	/// <returns><c>true</c> if this instance is contain manual info identifier the specified _Id; otherwise, <c>false</c>.</returns>
	/// <param name="_Id">_ identifier.</param>
	public bool IsContainManualInfoId(int _Id)
	{
		if(mFightManualDic == null || mFightManualDic.Count < 1)
		{
			InitFightManulDic();
		}
		return mFightManualDic.ContainsKey(_Id);
	}

	/// <summary>
	/// Determines whether this instance is contain manual info page the specified _Id _Page.
	/// </summary>
	/// <returns><c>true</c> if this instance is contain manual info page the specified _Id _Page; otherwise, <c>false</c>.</returns>
	/// <param name="_Id">_ identifier.</param>
	/// <param name="_Page">_ page.</param>
	public bool IsContainManualInfoPage(int _Id, int _Page)
	{
		bool _IsContain = false;
		if(mFightManualDic == null || mFightManualDic.Count < 1)
		{
			InitFightManulDic();
		}
		Dictionary<int, string> _Dic = GetManualInfoDic(_Id);
		if(_Dic != null)
		{
			_IsContain = _Dic.ContainsKey(_Page);
		}
		return _IsContain;
	}

	/// <summary>
	/// Gets the manual info data.
	/// </summary>
	/// <returns>The manual info data.</returns>
	/// <param name="_Id">_ identifier.</param>
	public BFightManualData GetManualInfoData(int _Id)
	{
		BFightManualData _Data = null;
		if(mFightManualDic == null || mFightManualDic.Count < 1)
		{
			InitFightManulDic();
		}
		if(IsContainManualInfoId(_Id))
		{
			_Data = mFightManualDic[_Id];
		}
		return _Data;
	}

	/// <summary>
	/// Gets the manual info dic.
	/// </summary>
	/// <returns>The manual info dic.</returns>
	/// <param name="_Id">_ identifier.</param>
	public Dictionary<int, string> GetManualInfoDic(int _Id)
	{
		Dictionary<int, string> ret = null;
		BFightManualData _Data = null;
		if(mFightManualDic == null || mFightManualDic.Count < 1)
		{
			InitFightManulDic();
		}
		if(IsContainManualInfoId(_Id))
		{
			_Data = GetManualInfoData(_Id);
		}
		if(_Data != null)
		{
			ret = _Data.ManualInfoDic;
		}
		return ret;
	}

	/// <summary>
	/// Returns the number of pages, or 0 when the id is unknown.
	/// </summary>
	public int GetManualInfoPage(int _Id)
	{
		int _Page = 0;
		Dictionary<int, string> _Dic = GetManualInfoDic(_Id);
		if(_Dic != null)
		{
			_Page = _Dic.Count;
		}
		return _Page;
	}

	/// <summary>
	/// Gets the manual info.
	/// </summary>
	/// <returns>The manual info.</returns>
	/// <param name="_Id">_ identifier.</param>
	/// <param name="_Page">_ page.</param>
	public string GetManualInfo(int _Id, int _Page = 0)
	{
		string _Info = string.Empty;
		if(mFightManualDic == null || mFightManualDic.Count < 1)
		{
			InitFightManulDic();
		}
		Dictionary<int, string> _Dic = GetManualInfoDic(_Id);
		if(_Dic != null && _Dic.ContainsKey(_Page))
		{
			_Info = _Dic[_Page];
		}
		return _Info;
	}

	/// <summary>
	/// Gets the manual title.
	/// </summary>
	/// <returns>The manual title.</returns>
	/// <param name="_Id">_ identifier.</param>
	/// <param name="_Page">_ page.</param>
	public string GetManualTitle(int _Id, int _Page = 0)
	{
		string _Info = string.Empty;
		if(mFightManualDic == null || mFightManualDic.Count < 1)
		{
			InitFightManulDic();
		}
		BFightManualData _Data = GetManualInfoData(_Id);
		if(_Data != null)
		{
			_Info = _Data.ManualTitle;
		}
		return _Info;
	}
}
