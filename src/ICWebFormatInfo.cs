/*
 * Base row record; ToString gives its NL serialization joined by tabs.
 */
using NL;

/// <summary>
/// 136基类载入数据类接口型
/// </summary>
[System.Serializable]
public class ICWebFormatInfo
{
    public override string ToString()
    {
        return NLSerialer.Serial(this).ToString('\t');
    }
}
