// Stand-in for the TalkingData SDK's SMS verification plugin (TalkingDataSMSPlugin): keeps its init values.
public static class TalkingDataSMSPlugin
{
    public static string AppId;
    public static string SecretId;

    public static void Init(string appId, string secretId)
    {
        AppId = appId;
        SecretId = secretId;
    }
}
