/// <summary>
/// Declares the callback signatures the game passes around: hero, level-node and unit events, web
/// loads reporting a success flag and text, item grants, and flow, job and window events.
/// </summary>
public delegate void CALLBACKReadyGO(BUHero _hero);
public delegate void CALLBACKRoundHatch(BGLevelNode sender, BGLevelObject who);
public delegate void CALLBACKUnitDead(BGLevelObject _sender);
public delegate void CALLBACKWebLoad(bool _success, string _text);
public delegate void CALLBACK_OnGetItem(bool _sucess, BDItemGroup _ig);
public delegate void CreatHeroCallFunc(BUHero _Hero);
public delegate void EventFlowNode(NSFlowNode _Sender);
public delegate void EventForJob(NSJob _Sender);
public delegate void EventForNI(NIWindow _Sender);
public delegate void ICWebCallBack(string url, NL.Web.NWResult result);
