/*
 * Declares the NL.U3D shared contracts: IDo for a begin, doing and end cycle tracked by
 * NLDoingState, IIf for a check whose outcome is kept in NIfState, owner, mount and requester
 * interfaces, a message delegate carrying an ID, a timestamp, two int parameters and a data
 * object, and the window-frame show models, messages and states.
 */
namespace NL.U3D
{
    public interface IDo
    {
        NLDoingState State { get; }
        void Begin();
        void OnBegin();
        void OnDoing();
        void End();
        void OnEnd();
    }

    public interface IIf
    {
        NIfState IfState { get; set; }
        bool If();
        void Failed();
        void OnFailed();
        void Succed();
        void OnSucced();
    }

    public interface IMountOwner
    {
        UnityEngine.Transform GetMount(string _mountname);
    }

    public interface IOwnerable<T>
    {
        T Owner { get; set; }
    }

    public interface IRequester
    {
        object Request(NRequester _req);
    }

    public interface IRequester_Old
    {
        void Request(Requester_Old _req);
        object Request(string _name);
        object Request(string _name, object _o);
    }

    public interface ISpriteOwner : IMountOwner
    {
        UnityEngine.GameObject GetGO();
        UnityEngine.GameObject GetSpriteTarget();
        UnityEngine.Transform GetTargetMount(string _MontName);
        UnityEngine.Vector3 GetTargetPos();
    }

    public enum NIfState : int
    {
        isNone = 0,
        isSuccess = 1,
        isFailed = 2,
        /// <summary>
        /// isInit is an alias of isNone (0), so an initial state and a state with no result are the
        /// same value.
        /// </summary>
        isInit = isNone,
    }

    /// <summary>
    /// The constraint means every sender is an IDo, so a handler can read its State.
    /// </summary>
    public delegate void NLCallBackForDo<T>(T _sender) where T : IDo;

    public enum NLDoingState : int
    {
        jsNone = 0,
        jsDoing = 1,
        jsDone = 2,
        /// <summary>
        /// jsInit is an alias of jsNone (0), the default of an unset field.
        /// </summary>
        jsInit = jsNone,
    }
}

namespace NL.U3D.Frame.Message
{
    public delegate void MSGDelegate(int _ID, float _TimeStamp, int _LParam, int _HParam, object _Data);
}

namespace NL.U3D.UI.WindowFram
{
    /// <summary>
    /// Each WithOCC mode is one above its plain mode: window 0 and 1, model 11 and 12.
    /// </summary>
    public enum DTShowModel : int
    {
        smWindow = 0,
        smWindowWithOCC = 1,
        smModel = 11,
        smModelWithOCC = 12,
    }

    /// <summary>
    /// The four uppercase members and close_single_window are consecutive values, and the lowercase
    /// goto names are aliases of the first three.
    /// </summary>
    public enum WINDOW_MSG : int
    {
        OPEN_WINDOW = 150994945,
        GO_TO_LAST = 150994946,
        GO_TO_DEFAULT = 150994947,
        SWITCH_EQUIP = 150994948,
        goto_window = OPEN_WINDOW,
        goto_last_window = GO_TO_LAST,
        goto_default_window = GO_TO_DEFAULT,
        close_single_window = 150994949,
    }

    public enum WindowState : int
    {
        none = 0,
        initializing = 1,
        hiding = 2,
        showing = 3,
    }
}
