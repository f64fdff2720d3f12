/*
 * Loads role, plane and plane-enhancement tables from text assets into dictionaries and answers
 * lookups over them. Start reads roles before planes, because each plane row links to its role by
 * roleid, and the ATT, HP and CRT enhancement tables attach to planes already loaded. Every table
 * is split into rows on newlines and into cells by tab or comma per CharSplite. Each row is turned
 * into an object through NLIni and NLSerialer. Lookups return null for unknown ids or levels, and
 * GetPlaneBreakCost collects the spend items of all three enhancement kinds at their max levels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using NL;

/// <summary>
/// 机库的数据管理对象
/// </summary>
public class BHangar : MonoBehaviour
{
    /// <summary>
    /// 角色列表
    /// </summary>
    public TextAsset Text_RoleList;
    /// <summary>
    /// 角色成长列表
    /// </summary>
    public TextAsset Text_RoleLevel;
    /// <summary>
    /// 飞机列表
    /// </summary>
    public TextAsset Text_PlaneList;
    /// <summary>
    /// 飞机成长列表
    /// </summary>
    public TextAsset Text_PlaneLevel;
    /// <summary>
    /// 飞机强化 - 攻击力
    /// </summary>
    public TextAsset Text_PlaneEnhATT;
    /// <summary>
    /// 飞机强化 - 生命力
    /// </summary>
    public TextAsset Text_PlaneEnhHP;
    /// <summary>
    /// 飞机强化 - 暴击率
    /// </summary>
    public TextAsset Text_PlaneEnhCRT;
    /// <summary>
    /// 文本文件分割符
    /// </summary>
    public BCCharSplite CharSplite;
    /// <summary>
    /// 当前对象的唯一实例
    /// </summary>
    public static BHangar Instance;
    /// <summary>
    /// 全部的角色数据库
    /// </summary>
    public Dictionary<int, BHRole> mRoles = new Dictionary<int, BHRole>();
    /// <summary>
    /// 全部的飞机数据管理器
    /// </summary>
    public Dictionary<int, BHFighter> mPlanes = new Dictionary<int, BHFighter>();

    /// <summary>
    /// Instance is set before Start fills the tables, so lookups made earlier find empty
    /// dictionaries.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }
	// Use this for initialization
	void Start () {
        // Order matters: LoadPlane links planes to roles through GetRole, which finds nothing
        // unless roles were loaded first.
        LoadRole();
        LoadPlane();
	}
    /// <summary>
    /// 返回角色对象
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public BHRole GetRole(int _id)
    {
        if (mRoles.ContainsKey(_id))
        {
            return mRoles[_id];
        }

        return null;
    }
    /// <summary>
    /// 返回指定等级的角色属性
    /// </summary>
    /// <param name="_id"></param>
    /// <param name="_level"></param>
    /// <returns></returns>
    public BHRoleLevel GetRoleLeve(int _id, int _level)
    {
        // Null when either the role or that level is missing.
        BHRole role = GetRole(_id);
        if (role != null && role.Levels.ContainsKey(_level))
        {
            return role.Levels[_level];
        }
        return null;
    }
    /// <summary>
    /// 返回飞机 + 整形ID
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public BHFighter GetPlane(string _id)
    {
        int id = 0;
        // Text that does not parse becomes 0, and loading only stores ids above 0, so such lookups
        // return null.
        int.TryParse(_id, out id);
        return GetPlane(id);
    }
    /// <summary>
    /// 返回飞机 + 整形ID
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public BHFighter GetPlane(int _id)
    {
        if (mPlanes.ContainsKey(_id))
        {
            return mPlanes[_id];
        }

        return null;
    }
    /// <summary>
    /// 返回飞机的攻击力的强化数据
    /// </summary>
    /// <param name="_id"></param>
    /// <param name="_level"></param>
    /// <returns></returns>
    public BHFighterEnhance GetPlaneATTEnhance(int _id, int _level)
    {
        // Null when the plane is unknown or has no entry at that level; the HP and CRT lookups
        // below work the same way on their own dictionaries.
        BHFighter plane = GetPlane(_id);
        if (plane != null && plane.ATTEnhance.ContainsKey(_level))
        {
            return plane.ATTEnhance[_level];
        }
        return null;
    }
    /// <summary>
    /// 返回飞机的生命力的强化数据
    /// </summary>
    /// <param name="_id"></param>
    /// <param name="_level"></param>
    /// <returns></returns>
    public BHFighterEnhance GetPlaneHPEnhance(int _id, int _level)
    {
        BHFighter plane = GetPlane(_id);
        if (plane != null && plane.HPEnhance.ContainsKey(_level))
        {
            return plane.HPEnhance[_level];
        }
        return null;
    }
    /// <summary>
    /// 返回飞机的暴击率强化数据
    /// </summary>
    /// <param name="_id"></param>
    /// <param name="_level"></param>
    /// <returns></returns>
    public BHFighterEnhance GetPlaneCRTEnhance(int _id, int _level)
    {
        BHFighter plane = GetPlane(_id);
        if (plane != null && plane.CRTEnhance.ContainsKey(_level))
        {
            return plane.CRTEnhance[_level];
        }
        return null;
    }

    /// <summary>
    /// 返回飞机的一键满级强化消费的成本
    /// </summary>
    /// <param name="_id"></param>
    /// <param name="_level"></param>
    /// <returns></returns>
    public BDItemGroup GetPlaneBreakCost(int _id, int _level)
    {
        // For each kind, the entry at _level is read, its max field is followed to the entry at
        // that level, and that entry's ';'-separated spend is parsed into items added to one
        // group. A kind lacking either entry contributes an empty string. For example, ATT level 3
        // with max 10 uses ATT level 10's spend.
        BDItemGroup result = new BDItemGroup();
        BHFighterEnhance att = BBase.HANGAR.GetPlaneATTEnhance(_id, _level);
        BHFighterEnhance hp = BBase.HANGAR.GetPlaneHPEnhance(_id, _level);
        BHFighterEnhance crt = BBase.HANGAR.GetPlaneCRTEnhance(_id, _level);
        string attspend = string.Empty;
        string hpspend = string.Empty;
        string crtspend = string.Empty;
        BHFighterEnhance attmax = null;
        BHFighterEnhance hpmax = null;
        BHFighterEnhance crtmax = null;
        if (att != null) { attmax = BBase.HANGAR.GetPlaneATTEnhance(_id, att.max); }
        if (hp != null) { hpmax = BBase.HANGAR.GetPlaneHPEnhance(_id, hp.max); }
        if (crt != null) { crtmax = BBase.HANGAR.GetPlaneCRTEnhance(_id, crt.max); }
        if (attmax != null) { attspend = attmax.spend; }
        if (hpmax != null) { hpspend = hpmax.spend; }
        if (crtmax != null) { crtspend = crtmax.spend; }

        BDItemGroup cAtt = BDItemGroup.CreateFromStr(attspend, ';');
        BDItemGroup cHP = BDItemGroup.CreateFromStr(hpspend, ';');
        BDItemGroup cCrt = BDItemGroup.CreateFromStr(crtspend, ';');
        foreach (BDItemData item in cAtt.AsArry)
        {
            result.AddItem(item.ID, item.Count);
        }
        foreach (BDItemData item in cHP.AsArry)
        {
            result.AddItem(item.ID, item.Count);
        }
        foreach (BDItemData item in cCrt.AsArry)
        {
            result.AddItem(item.ID, item.Count);
        }

        return result;
    }

    /// <summary>
    /// 读取角色文件
    /// </summary>
    protected void LoadRole()
    {
        // Both role texts must be present and non-empty, otherwise no roles are loaded at all.
        if (Text_RoleList == null || Text_RoleLevel == null || string.IsNullOrEmpty(Text_RoleList.text) || string.IsNullOrEmpty(Text_RoleLevel.text)) { return; }
        NLTextFile.DefaultEncode = System.Text.ASCIIEncoding.ASCII;
        NLTable _table = null;
        switch (CharSplite)
        {
            case BCCharSplite.csTab: _table = new NLTable(Text_RoleList.text, '\n', '\t'); break;
            case BCCharSplite.csComma: _table = new NLTable(Text_RoleList.text, '\n', ','); break;
        }
        int _id = 0;
        // Rows with a non-positive or already-seen id are skipped, so the first row for an id
        // wins; rows that do not deserialize are dropped.
        for (int i = 0; i < _table.Rows.Count; i++)
        {
            _id = _table.Rows[i]["id"].AsInt;
            if (_id > 0 && !mRoles.ContainsKey(_id))
            {
                NLIni _ini = _table.Rows[i].ToIni();
                BHRole _role = NLSerialer.DeSerial<BHRole>(_ini);
                if (_role != null)
                {
                    mRoles.Add(_id, _role);
                }
            }
        }
        switch (CharSplite)
        {
            case BCCharSplite.csTab: _table = new NLTable(Text_RoleLevel.text, '\n', '\t'); break;
            case BCCharSplite.csComma: _table = new NLTable(Text_RoleLevel.text, '\n', ','); break;
        }
        int _roleid = 0;
        int _rolelevel = 0;
        // Level rows attach only to roles already loaded, keeping the first row per role and
        // level. Level 0 is accepted, whereas role id 0 is skipped.
        for (int i = 0; i < _table.Rows.Count; i++)
        {
            _roleid = _table.Rows[i]["roleid"].AsInt;
            _rolelevel = _table.Rows[i]["level"].AsInt;
            if (_roleid > 0)
            {
                BHRole _role = GetRole(_roleid);
                if (_role != null && !_role.Levels.ContainsKey(_rolelevel))
                {
                    NLIni _ini = _table.Rows[i].ToIni();
                    BHRoleLevel _roleLevel = NLSerialer.DeSerial<BHRoleLevel>(_ini);
                    if (_roleLevel != null)
                    {
                        _role.Levels.Add(_rolelevel, _roleLevel);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 读取飞机列表文件
    /// </summary>
    protected void LoadPlane()
    {
        // Both plane texts must be present and non-empty, otherwise no planes or enhancements
        // load.
        if (Text_PlaneList == null || Text_PlaneLevel == null || string.IsNullOrEmpty(Text_PlaneList.text) || string.IsNullOrEmpty(Text_PlaneLevel.text)) { return; }
        NLTextFile.DefaultEncode = System.Text.ASCIIEncoding.ASCII;
        NLTable _table = null;
        switch (CharSplite)
        {
            case BCCharSplite.csTab: _table = new NLTable(Text_PlaneList.text, '\n', '\t'); break;
            case BCCharSplite.csComma: _table = new NLTable(Text_PlaneList.text, '\n', ','); break;
        }

        int _id = 0;
        int _roleid = 0;
        for (int i = 0; i < _table.Rows.Count; i++)
        {
            _id = _table.Rows[i]["id"].AsInt;
            if (_id > 0 && !mPlanes.ContainsKey(_id))
            {
                NLIni _ini = _table.Rows[i].ToIni();
                BHFighter _plane = NLSerialer.DeSerial<BHFighter>(_ini);
                if (_plane != null)
                {
                    mPlanes.Add(_id, _plane);
                    // A plane is also listed under its role when roleid names a loaded role;
                    // planes with no or unknown role stay only in mPlanes.
                    _roleid = _table.Rows[i]["roleid"].AsInt;
                    if (_roleid > 0)
                    {
                        BHRole role = GetRole(_roleid);
                        if (role != null && !role.Planes.ContainsKey(_id))
                        {
                            role.Planes.Add(_id, _plane);
                        }
                    }
                }
            }
        }

        // Type codes 1, 2 and 3 select the ATT, HP and CRT dictionaries in LoadPlaneEnhance.
        LoadPlaneEnhance(Text_PlaneEnhATT, 1);
        LoadPlaneEnhance(Text_PlaneEnhHP, 2);
        LoadPlaneEnhance(Text_PlaneEnhCRT, 3);
    }
    /// <summary>
    /// 读取飞机的强化列表文件
    /// </summary>
    /// <param name="_Text">需要载入数据列表文件</param>
    /// <param name="_type">载入的数据类型 1:攻击力 2:生命力 3:暴击率</param>
    protected void LoadPlaneEnhance(TextAsset _Text, int _type)
    {
        // A missing or empty enhancement text leaves that dictionary empty for every plane.
        if (_Text == null || string.IsNullOrEmpty(_Text.text)) { return; }
        NLTextFile.DefaultEncode = System.Text.ASCIIEncoding.ASCII;
        NLTable _table = null;
        switch (CharSplite)
        {
            case BCCharSplite.csTab: _table = new NLTable(_Text.text, '\n', '\t'); break;
            case BCCharSplite.csComma: _table = new NLTable(_Text.text, '\n', ','); break;
        }

        int _planeid = 0;
        int _level = 0;
        for (int i = 0; i < _table.Rows.Count; i++)
        {
            _planeid = _table.Rows[i]["planeid"].AsInt;
            _level = _table.Rows[i]["level"].AsInt;
            if (_planeid > 0)
            {
                BHFighter _plane = GetPlane(_planeid);
                if (_plane != null)
                {
                    Dictionary<int, BHFighterEnhance> _targetDic = null;
                    // An unknown type code leaves _targetDic null, so every row is ignored.
                    switch (_type)
                    {
                        case 1: _targetDic = _plane.ATTEnhance; break;
                        case 2: _targetDic = _plane.HPEnhance; break;
                        case 3: _targetDic = _plane.CRTEnhance; break;
                    }
                    // The first row per plane and level wins; later duplicates are skipped.
                    if (_targetDic != null && !_targetDic.ContainsKey(_level))
                    {
                        NLIni _ini = _table.Rows[i].ToIni();
                        BHFighterEnhance _planeEnh = NLSerialer.DeSerial<BHFighterEnhance>(_ini);
                        if (_planeEnh != null)
                        {
                            _targetDic.Add(_level, _planeEnh);
                        }
                    }
                }
            }
        }
    }

}
