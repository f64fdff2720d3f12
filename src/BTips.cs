/*
 * Loads numbered tip texts from a table asset on Start and serves them by id or at random. Rows
 * are split on newlines and cells on a tab or a comma, as CharSplite selects. Each row with a
 * positive, unseen id is mapped onto a Tips object and kept in mTips.
 */
using System;
using System.Collections.Generic;
using System.Text;

using UnityEngine;
using NL;

public class Tips : IFTips
{
    public int id;
    public string desc;
};

public class BTips : MonoBehaviour
{

    public TextAsset Text_Tips;

    public Dictionary<int, Tips> mTips = new Dictionary<int, Tips>();

    public BCCharSplite CharSplite;

    private void Start()
    {
        LoadTips();
    }

    private void LoadTips()
    {
        if (null == Text_Tips || string.IsNullOrEmpty(Text_Tips.text))
        {
            return;
        }

        // This sets a static default on NLTextFile, so it also affects any other NL text read
        // after this point.
        NLTextFile.DefaultEncode = Encoding.ASCII;


        NLTable table = null;
        switch (CharSplite)
        {
            case BCCharSplite.csTab:
                table = new NLTable(Text_Tips.text, '\n', '\t');
                break;
            case BCCharSplite.csComma:
                table = new NLTable(Text_Tips.text, '\n', ',');
                break;
        }

        int key = 0;
        for (int i = 0; i < table.Rows.Count; i++)
        {   
            key = table.Rows[i]["id"].AsInt;

            // Rows with an id of 0 or less are skipped. When an id repeats, the first row wins and
            // later ones are dropped.
            if (key > 0 && !mTips.ContainsKey(key))
            {
                NLIni ini = table.Rows[i].ToIni();

                // Table columns are matched to the id and desc fields of Tips. A row that does not
                // map gives null and is skipped.
                Tips c = NLSerialer.DeSerial<Tips>(ini);
 
                if (null != c)
                {
                    mTips.Add(key, c);
                }
            }

        }
    }

    public string GetTips(int _id)
    {
        if (mTips.ContainsKey(_id))
        {
            return mTips[_id].desc;
        }
        // An unknown id returns null, not an empty string.
        return null;
    }
    public string GetRandomTips()
    {
        // The draw runs from 1 to Count inclusive. It finds a tip only when that number is a
        // loaded id, so ids numbered 1 to Count with no gaps always hit, and otherwise the method
        // can return null.
        int idnum = UnityEngine.Random.Range(1 ,mTips.Count + 1);

        if (mTips.ContainsKey(idnum))
        {
            return mTips[idnum].desc;
        }
        return null;
    }
}
