/*
 * Scene manager for the intro scene; each lifecycle step finishes after a single yield with no
 * work.
 */
using System.Collections.Generic;
using UnityEngine;
using NL.U3D.Frame;
using System.Collections;

public class IntroSceneManager : NFSLocalSceneManager
{

    #region 生命周期
    public override System.Collections.Generic.IEnumerator<int> InitManager()
    {
        // One yield of -1 is the only value this step produces.
        yield return -1;
    }

    #endregion
    public override IEnumerator SceneConstruction()
    {
        yield return null;
    }

    public override IEnumerator SceneDestruction()
    {
        yield return null;
    }

    public override IEnumerator SceneLogicEnd()
    {
        yield return null;
    }

    public override IEnumerator SceneLogicStart()
    {
        yield return null;
    }
}
