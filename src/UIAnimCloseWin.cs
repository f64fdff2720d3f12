/*
 * Closes a pop-up window once its animator state has played through. When normalized time reaches
 * 1, a WindowBehaviour on the animator's object is closed if it is a SubWindow.
 */
using UnityEngine;
using NL.U3D.UI.WindowFram;

public class UIAnimCloseWin : StateMachineBehaviour
{
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime >= 1)
        {
            WindowBehaviour _window = animator.GetComponent<WindowBehaviour>();
            if (_window is SubWindow)
            {
                // 如果窗口是弹窗，在动画执行完之后关闭窗口
                _window.CloseWindow();
            }
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
