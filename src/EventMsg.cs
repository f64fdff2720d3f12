/*
 * Holds the guide event ID constants and the per-event record BEventCenter keeps.
 */
using UnityEngine;
using System;

/// <summary>
/// 引导事件常量
/// </summary>
public class EventMsg
{
    public const Int32 FristLogin = 1;//第一次登录
    public const Int32 PlayCustomFristLevel = 2;//玩自定义关卡，出兵种力口令
    public const Int32 PlayCustomSecondLevel = 3;//玩自定义关卡，出宝物力口令 
    public const Int32 PlayCustomThirdLevel = 4; //玩自定义关卡，出道具力口令 
    public const Int32 PlayCustomFourthLevel = 5; //玩自定义关卡，出复活力口令 
    public const Int32 PlayCustomFifthLevel = 6; //玩自定义关卡，出建筑力口令
    public const Int32 PlayCustomSixthLevel = 7; //玩自定义关卡，ui引导
    public const Int32 PlayCustomTenLevel = 8; //玩自定义关卡，出建筑力口令
}

/// <summary>
/// State record built from one IFEventInfo row; State starts asleep, then becomes active and
/// finally finished.
/// </summary>
public class EventDataInfo
{
    public int EventID;
    public BEventType EventType;
    public BEventActiveType ActiveType;
    public BEventState State;
    public string Desc;
    public string SoundRes;
    public string CharacterRes;
    public int NextEventID;
}
