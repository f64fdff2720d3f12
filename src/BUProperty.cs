/*
 * Keeps a base stat set plus modifier sets keyed by id, caching their combined modifier in mAdd so
 * the indexer reads base plus total. Add and Remove(int) rebuild that total and then fire the
 * optional change event.
 */
using UnityEngine;
using System.Collections.Generic;
using NL;

[System.Serializable]
public class BUProperty
{
    public delegate void BPropertyEvent();
    public PAAnnexs Base;
    public Dictionary<int, PAAnnexs> Group;
    protected PAAnnexs mAdd;
    protected BPropertyEvent mEvent;

    public BUProperty()
    {
        Base = new PAAnnexs();
        Group = new Dictionary<int, PAAnnexs>();
        mAdd = new PAAnnexs();
    }

    public BUProperty(PAAnnexs _base)
    {
        Base = _base;
        Group = new Dictionary<int, PAAnnexs>();
        mAdd = new PAAnnexs();
    }

    public void SetEvent(BPropertyEvent _event)
    {
        mEvent = _event;
    }

    public void InitBase(string _s)
    {
        Base = new PAAnnexs(_s);
    }

    public float this[PAAnnexType T]
    {
        get { return (Base[T] + mAdd[T]).Value; }
    }

    public void Refresh()
    {
        mAdd.Clear();
        foreach (var _P in Group.Values)
            mAdd += _P;

        if (mEvent != null)
            mEvent();
    }

    public int Add(PAAnnexs P)
    {
        // Each Add takes a fresh id from PAAnnexs.NEWID; keep it to pass to Remove later.
        int _ID = PAAnnexs.NEWID;
        Group.Add(_ID, P);
        Refresh();
        return _ID;
    }

    public int Add(PAAnnexType t, float point, float factor)
    {
        PAAnnexs _P = new PAAnnexs();
        _P[t] = new PAAnnex(point, factor);
        return Add(_P);
    }

    public void Remove(int ID)
    {
        if (Group.ContainsKey(ID))
        {
            Group.Remove(ID);
            Refresh();
        }
    }

    /// <summary>
    /// Clears only the cached total for that type; the group entries stay, so the next Refresh
    /// restores it.
    /// </summary>
    public void Remove(PAAnnexType t)
    {
        mAdd.Clear(t);
    }
}
