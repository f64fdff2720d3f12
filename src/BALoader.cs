/*
 * Base for a loading screen driven by a four-value state, where setting LoaderState runs the
 * matching Turn hook only when the value changes. BAScense moves the loader to lsLoading and then
 * to lsJumping around each scene load, and subclasses override the hooks and the button methods.
 * On reaching lsWaitJump with IsAutoJump set, it moves straight on to lsJumping and marks BAScense
 * as entered.
 */
using UnityEngine;

public class BALoader : MonoBehaviour
{
    public bool IsAutoJump;

    private BALoaderState mLoaderState;
    public BALoaderState LoaderState { get { return mLoaderState; } set { SetLoaderState(value); } }

    /// <summary>
    /// Each enable resets the state, hides the button and clears BAScense.IsEnter, so every load
    /// starts from the same state.
    /// </summary>
    protected virtual void OnEnable()
    {
        LoaderState = BALoaderState.lsNone;
        HideButton();
        BAScense.Instance.InitState();
    }
    protected virtual void Update()
    {

    }

    protected void SetLoaderState(BALoaderState _State)
    {
        // Setting the current state again does nothing, so the hooks fire only on a real
        // transition.
        if (mLoaderState != _State)
        {
            mLoaderState = _State;
            switch (mLoaderState)
            {
                case BALoaderState.lsNone:
                    TurnNone();
                    break;
                case BALoaderState.lsLoading:
                    TurnLoadingState();
                    break;
                case BALoaderState.lsWaitJump:
                    TurnWaitJumpState();
                    break;
                case BALoaderState.lsJumping:
                    TurnJumpingState();
                    break;
            }
        }
    }

    protected virtual void Init()
    {

    }
    protected virtual void TurnNone()
    {

    }
    protected virtual void TurnLoadingState()
    {

    }
    protected virtual void TurnWaitJumpState()
    {
        ShowButton();
        if (IsAutoJump)
        {
            // This nested set runs TurnJumpingState inside TurnWaitJumpState, before IsEnter is
            // set on the next line.
            LoaderState = BALoaderState.lsJumping;
            BAScense.Instance.SetIsEnter(true);
        }
        else
        {

        }
    }
    protected virtual void TurnJumpingState()
    {
    }

    public virtual void ShowButton()
    {

    }
    public virtual void HideButton()
    {
    }
}
