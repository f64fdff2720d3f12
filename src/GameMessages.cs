/// <summary>
/// Holds integer message IDs as constants: NFMessage for app lifecycle, visibility and
/// availability, NIMessage for UI text, size, color, click, window and input events, and
/// NotifiacationMessageID for two notification IDs. The NFMessage and NIMessage values (1001–2012
/// and 3011–5102) do not overlap.
/// </summary>
public static class NFMessage
{
    public const int FM_AppStart = 1001;
    public const int FM_AppQuit = 1002;
    public const int FM_AppPause = 1003;
    public const int FM_AppResume = 1004;
    public const int FM_SystemOK = 1101;
    public const int FM_SetVisible = 2001;
    public const int FM_Visible = 2002;
    public const int FM_SetAvailable = 2011;
    public const int FM_Available = 2012;
    public const int FM_USer = 30000;
}

public static class NIMessage
{
    /// <summary>
    /// Most IDs come in pairs one apart, such as IM_ReText 3011 and IM_SetText 3012.
    /// </summary>
    public const int IM_ReText = 3011;
    public const int IM_SetText = 3012;
    public const int IM_ReSize = 3013;
    public const int IM_SetSize = 3014;
    public const int IM_ReColor = 3015;
    public const int IM_SetColor = 3016;
    public const int IM_ReCan = 3031;
    public const int IM_SetCan = 3032;
    public const int IM_OnClick = 3101;
    public const int IM_Click = 3102;
    public const int IM_WindowShow = 4101;
    public const int IM_OnWindowShow = 4102;
    public const int IM_InputFile = 5101;
    public const int IM_InputFiledEnd = 5102;
}

public static class NotifiacationMessageID
{
    public const int twelveTimeNotif = 0;
    public const int longTimeNotif = 1;
}
