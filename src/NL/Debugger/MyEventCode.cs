namespace NL.Debugger
{
    /// <summary>
    /// Event codes sent as _HParam. BUIMap handles EV_UI_MAP_SelectNewChapter as
    /// UIMapData.MapMsgType.mmtRefreshLevelInfoMod (106): the level panel shows the level in
    /// _LParam, without opening, and it becomes the last level.
    /// </summary>
    public enum MyEventCode : int
    {
        EV_UI_MAP_SelectNewChapter = 106,
    }
}
