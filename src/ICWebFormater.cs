/*
 * Turns delimited text into a dictionary of T records keyed by the first column. Read clears
 * mInfos, builds an NLTable, deserializes each row through NLIni into T and hands it to OnReadRow,
 * which subclasses can override.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using NL;

public class ICWebFormater<T> : MonoBehaviour where T : ICWebFormatInfo, new()
{
    /// <summary>
    /// 载入报文前，首先按照固定格式载入文件
    /// 对报文进行适当处理
    /// </summary>
    /// <param name="_text"></param>
    public void Init(string _text)
    {
        // Defaults to one record per line, with tab-separated fields.
        Read(_text, '\n', '\t');
    }
    /// <summary>
    /// 载入变长格式的文本报文
    /// </summary>
    /// <param name="_text"></param>
    /// <param name="_linesplite"></param>
    /// <param name="_splite"></param>
    public void Init(string _text, char _linesplite, char _splite)
    {
        Read(_text, _linesplite, _splite);
    }
    /// <summary>
    /// 统一格式文本实例化方法
    /// </summary>
    /// <param name="_text"></param>
    /// <param name="_linesplite"></param>
    /// <param name="_splite"></param>
    private void Read(string _text, char _linesplite, char _splite)
    {
        mInfos.Clear();
        // Clearing comes first, so empty text leaves an empty dictionary.
        if (string.IsNullOrEmpty(_text)) { return; }
        // Sets a static default on NLTextFile, and that setting stays in effect for other NL text
        // reads.
        NLTextFile.DefaultEncode = Encoding.ASCII;
        NLTable _table = new NLTable(_text, _linesplite, _splite);
        string _key = _table.GetColumn(0);
        string _token = string.Empty;
        for (int i = 0; i < _table.Rows.Count; i++)
        {
            _token = _table.Rows[i][_key].AsString;
            NLIni _ini = _table.Rows[i].ToIni();
            T _loader = NLSerialer.DeSerial<T>(_ini);
            OnReadRow(_token, _loader);
        }
    }
    /// <summary>
    /// 关键字索引的数据列表
    /// </summary>
    protected Dictionary<string, T> mInfos = new Dictionary<string, T>();
    /// <summary>
    /// 当每一行读取完成一个数据项后，激发的方法
    /// </summary>
    /// <param name="_key"></param>
    /// <param name="_info"></param>
    protected virtual void OnReadRow(string _key, T _info)
    {
        // Rows with an empty key or a null record are skipped, and on a duplicate key the first
        // row wins.
        if (string.IsNullOrEmpty(_key)) { return; }
        if (_info == null) { return; }
        if (mInfos.ContainsKey(_key)) { return; }
        mInfos.Add(_key, _info);
    }
}
