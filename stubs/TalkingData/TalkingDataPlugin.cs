// Stand-in for the TalkingData analytics SDK's TalkingDataPlugin: no device, keeps what it is given in memory.
using System;
using System.Collections.Generic;

public static class TalkingDataPlugin
{
    /// <summary>One call of TrackEvent / TrackEventWithLabel / TrackEventWithParameters.</summary>
    public class TrackedEvent
    {
        public string EventId;
        public string Label;
        public Dictionary<string, object> Parameters;
        public string SessionAppId;
    }

    /// <summary>One session: SessionStarted until SessionStoped (Stopped is null while it runs).</summary>
    public class Session
    {
        public string AppId;
        public string Channel;
        public DateTime Started;
        public DateTime? Stopped;
    }

    public static readonly List<TrackedEvent> Events = new List<TrackedEvent>();
    public static readonly List<Session> Sessions = new List<Session>();
    public static bool LogEnabled;
    public static bool ExceptionReportEnabled;

    public static Session CurrentSession
    {
        get { return Sessions.Count > 0 && Sessions[Sessions.Count - 1].Stopped == null ? Sessions[Sessions.Count - 1] : null; }
    }

    public static void SetLogEnabled(bool enable) { LogEnabled = enable; }

    public static void SetExceptionReportEnabled(bool enable) { ExceptionReportEnabled = enable; }

    public static void SessionStarted(string appKey, string channelId)
    {
        if (CurrentSession != null) return;
        Sessions.Add(new Session { AppId = appKey, Channel = channelId, Started = DateTime.Now });
    }

    public static void SessionStoped()
    {
        Session s = CurrentSession;
        if (s != null) s.Stopped = DateTime.Now;
    }

    public static void TrackEvent(string eventId) { Track(eventId, null, null); }

    public static void TrackEventWithLabel(string eventId, string eventLabel) { Track(eventId, eventLabel, null); }

    public static void TrackEventWithParameters(string eventId, string eventLabel, Dictionary<string, object> parameters)
    {
        Track(eventId, eventLabel, parameters == null ? null : new Dictionary<string, object>(parameters));
    }

    /// <summary>
    /// Events only go into the Events list, tagged with the running session's app key or null; the
    /// SDK sends them on to TalkingData, which this stub never does.
    /// </summary>
    static void Track(string eventId, string label, Dictionary<string, object> parameters)
    {
        Session s = CurrentSession;
        Events.Add(new TrackedEvent { EventId = eventId, Label = label, Parameters = parameters, SessionAppId = s == null ? null : s.AppId });
    }
}
