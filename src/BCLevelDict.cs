/*
 * Level list table with a static Instance set in Awake. CreateLevel turns a listed id into a new
 * GameObject whose BGLevel component is pointed at that level's tab-separated text resource.
 */
using UnityEngine;

public class BCLevelDict : BCInfo<IFLevelList> {

    public static BCLevelDict Instance;
    /// <summary>
    /// Level id used by CreateCurrent. It is turned into a string, so 1 looks up key "1".
    /// </summary>
    public int CurrentLeve = 1;
    public string Path_LeveInfo = "_infos\\levels";

	void Awake()
	{
		Instance = this;
	}
    /// <summary>
    /// Returns null when the id is not in the list or the resource does not exist. Info and
    /// CharSplite are set right after AddComponent, before the new component's Start can run in a
    /// later frame.
    /// </summary>
    public BGLevel CreateLevel(string _id)
    {
        var _info = this[_id];
        if (_info == null) { return null; }
        // Forward-slash paths, e.g. id 3 gives "_infos/levels/level_3" under Resources.
        string _ppath = string.Format("{0}/level_{1}",Path_LeveInfo.Replace('\\', '/'),_id);
        var _text = Resources.Load<TextAsset>(_ppath);
        if (_text == null)
        {
            return null;
        }
        GameObject _ob = new GameObject("Level_" + _id);
        BGLevel _level = _ob.AddComponent<BGLevel>();
        _level.Info = _text;
        _level.CharSplite = BCCharSplite.csTab;
        return _level;
    }
    /// <summary>
    /// Requires Instance to have been set by an Awake first.
    /// </summary>
    public static BGLevel CreateCurrent()
    {
        return Instance.CreateLevel(Instance.CurrentLeve.ToString());
    }
}
