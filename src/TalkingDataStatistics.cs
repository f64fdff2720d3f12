/*
 * Implements the SDK data listener base by forwarding game events to the TalkingDataPlugin event
 * tracking. initSdkData starts a session with logging and exception reports turned on. The track
 * methods first translate enum codes into the eventId and eventLabel fields, then send them, and
 * SdkDestroy ends the session.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TalkingDataStatistics : SdkDataListener.CSdkDataBasic
{

    /// <summary>
    /// Kept between calls: a None or unmapped code leaves the last id, or the inspector value, in
    /// place.
    /// </summary>
    public string eventId;

    public string eventLabel;

    // Use this for initialization
    public override void initSdkData()
    {
        Debug.Log("start...!!!!!!!!!!");

        TalkingDataPlugin.SetLogEnabled(true);

        TalkingDataPlugin.SetExceptionReportEnabled(true);

        TalkingDataPlugin.SessionStarted("YOUR_TALKINGDATA_APP_ID", "your_channel_id");

        TalkingDataSMSPlugin.Init("YOUR_TALKINGDATA_APP_ID", "your_secret_id");
    }

    public override void SdkTrackEvent(SdkDataListener.EventIDType _IdType)
    {
        diffIdType(_IdType);
        TalkingDataPlugin.TrackEvent(eventId);
    }

    public override void SdkTrackEventWithLabel(SdkDataListener.EventLabelType _LabelType ,SdkDataListener.EventIDType _IdType)
    {
        diffIdType(_IdType);
        diffLabelType(_LabelType);
        TalkingDataPlugin.TrackEventWithLabel(eventId, eventLabel); 
    }

    public override void SdkTrackEventWithParameters(Dictionary<string, object> _params, SdkDataListener.EventLabelType _LabelType, SdkDataListener.EventIDType _IdType)
    {
        // Only this variant catches plugin errors, logging the message instead of throwing.
        try
        {
            diffIdType(_IdType);
            diffLabelType(_LabelType);
            TalkingDataPlugin.TrackEventWithParameters(eventId, eventLabel, _params);
        }
        catch(Exception _e)
        {
            Debug.LogError("SDKError:"+_e.Message);
        }
    }

    public override void SdkDestroy()
    {
        // Pairs with the SessionStarted call in initSdkData.
        TalkingDataPlugin.SessionStoped();
    }

    public void diffIdType(SdkDataListener.EventIDType _IdType)
    {
        if (_IdType == SdkDataListener.EventIDType.eItNone)
            return;
        // Only eItGame sets an id; other codes fall through to default unchanged.
        switch (_IdType)
        {
            case SdkDataListener.EventIDType.eItGame:
                eventId = "游戏统计";
                break;
            default:
                break;
        }
    }

    public void diffLabelType(SdkDataListener.EventLabelType _LabelType)
    {
        if (_LabelType == SdkDataListener.EventLabelType.eltNone)
            return;
        // Three label codes map to fixed strings; any other code leaves eventLabel as it was.
        switch(_LabelType)
        {
            case SdkDataListener.EventLabelType.eltExpend:
                eventLabel = "消耗统计";
                break;
            case SdkDataListener.EventLabelType.eltLevel:
                eventLabel = "关卡统计";
                break;
            case SdkDataListener.EventLabelType.eltProduction:
                eventLabel = "产出统计";
                break;
        }
    }
	
}
