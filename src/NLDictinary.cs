/*
 * Maps string keys to Unity objects through two parallel lists that share one index, so both can
 * be serialized by Unity. Add ignores empty names and existing keys. SignToDelete records indexes
 * for a later batch removal in FlushDelete. Every change must touch both lists at the same index,
 * or keys and values fall out of step.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// 可指定对象XX加入库中，如果没有XX， 则不会加入
/// </summary>
[Serializable]
public class NLDictinary
{

    #region =====variable=====
     
    [SerializeField, HideInInspector]
    List<string> Keys = new List<string>();

    [SerializeField, HideInInspector]
    List<UnityEngine.Object> Values = new List<UnityEngine.Object>();

    [HideInInspector]
    public List<int> DeltedSingn = new List<int>();
    #endregion

    #region ===property===

    public List<string> Names
    {
        get { return Keys; }
    }

    public List<UnityEngine.Object> Items
    {
        get { return Values; }
    }

    public int Count
    {
        get { return Keys.Count; }
    }
    #endregion

    #region =====method=====
    public UnityEngine.Object this[string _name]
    {
        get
        {
            int i = IndexOf(_name);
            if (i >= 0)
            {
                return Values[i];
            }
            else
            {
                return null;
            }
        }
        // Setting an unknown name adds it through Add, so a null or empty name is silently
        // dropped.
        set 
        {
            int i = IndexOf(_name);
            if (i >= 0)
            {
                Values[i] = value;
            }
            else 
            {
                Add(_name, value);
            }
        }
    }

    /// <summary>
    /// 获得数组版本
    /// </summary>
    /// <returns></returns>
    public UnityEngine.Object[] GetArray()
    {
        // This is a copy: changing the array does not change the stored values.
        UnityEngine.Object[] array = new UnityEngine.Object[Values.Count] ;
        Values.CopyTo(array);
        return array;
    }

    public int IndexOf(string _name)
    {
        return Keys.IndexOf(_name);
    }

    public bool Has(string _name)
    {
        return Keys.Contains(_name);
    }

    public bool HasValue(UnityEngine.Object _t)
    {
        return Values.Contains(_t);
    }

    public void Add(string _name, UnityEngine.Object _item)
    {
        if (string.IsNullOrEmpty(_name))
        {
            return;
        }

        if (Keys.Contains(_name))
        {
            return;
        }

        Keys.Add(_name);
        Values.Add(_item);
    }

    public void Remove(string _name)
    {
        int i = IndexOf(_name);

        if (i >= 0)
        {
            Keys.RemoveAt(i);
            Values.RemoveAt(i);
        }
    }

    /// <summary>
    /// This stores an index, not the name. Any Add at an earlier position or any Remove before
    /// FlushDelete shifts entries, and the stored index then points elsewhere.
    /// </summary>
    public void SignToDelete(string _name)
    {
        int i = IndexOf(_name);

        if (i >= 0)
        {
            DeltedSingn.Add(i);
        }
    }

    public void FlushDelete()
    {
        // Sorting and then removing from the highest index down keeps the indexes still waiting
        // valid. For example, marks [4,1,4] sort to [1,4,4]: index 4 is removed once, the repeated
        // 4 is skipped because it equals its neighbour, and then index 1 is removed.
        DeltedSingn.Sort();
        for (int n = DeltedSingn.Count - 1; n >= 0; n--)
        {
            int i = DeltedSingn[n];
            if (n < DeltedSingn.Count - 1 && DeltedSingn[n + 1] == i)
            {
                continue;
            }
            Keys.RemoveAt(i);
            Values.RemoveAt(i);
        }
        DeltedSingn.Clear();
    }
    #endregion
}
