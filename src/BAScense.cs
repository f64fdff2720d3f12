/*
 * A singleton that survives scene changes and loads scenes by ScenseType. Load maps the type to a
 * scene name and a loader, using ToMain for intro and main and ToCombat for the rest. It records
 * CURRENT and then runs LoadRunner: the loader is shown in lsLoading, the scene is loaded
 * asynchronously, the loader is switched to lsJumping, the callback runs and the loader is hidden.
 * ICSoundPlayer reads CURRENT to filter sounds by scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class BAScense : MonoBehaviour
{
    #region ENUM
    /// <summary>
    /// Scene types are matched against effect filters with a bitwise AND, so each has a bit of its
    /// own; stAll sets every bit used here.
    /// </summary>
    public enum ScenseType
    {
        stIntro = 1,
        stMain = 2,
        stCombat = 4,
        stUnlimitedLevel = 8,
        stEatLevel = 16,
        stHangUpLevel = 32,
        stBonusLevel = 64,
        stKillingBattle = 128,
        stAll = 0x0FFFFFF,
    }
    #endregion

    #region 实例
    /// <summary>
    /// Awake makes the newest instance current, and the getter's AddComponent also runs Awake, so
    /// the instance it creates stores itself here too.
    /// </summary>
    public static BAScense mInstance;

    void Awake()
    {
        mInstance = this;
        // LoadRunner runs as a coroutine on this object, so the object must outlive the scene it
        // is replacing.
        DontDestroyOnLoad(gameObject);
    }

    public static BAScense Instance
    {
        get
        {
            if (null == mInstance)
            {
                GameObject _g = new GameObject("[BAScense]");
                mInstance = _g.AddComponent<BAScense>();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Set before loading starts, so it already names the new scene while the old one is still
    /// shown.
    /// </summary>
    public static ScenseType CURRENT;

    #endregion

    public void InitState()
    {
        IsEnter = false;
    }



    #region LIST
    public BALoader ToMain;
    public BALoader ToCombat;
    public string GCSceneName;
    public bool IsEnter;
    private BALoader mLoader;

    #endregion

    protected void ScenseLoad(ScenseType scense, UnityEngine.Events.UnityAction _OnLoadFinished)
    {
        string _LoadSence = string.Empty;
        // A value with no case, such as stAll or a combination of flags, leaves the name empty:
        // nothing loads, but CURRENT still changes and mLoader keeps its last value.
        switch (scense)
        {
            case ScenseType.stIntro:
                _LoadSence = "sc_intro";
                mLoader = ToMain;
                break;
            case ScenseType.stMain:
                _LoadSence = "sc_main";
                mLoader = ToMain;
                break;
            case ScenseType.stCombat:
                _LoadSence = "sc_combat";
                mLoader = ToCombat;
                break;
            case ScenseType.stUnlimitedLevel:
                _LoadSence = "sc_unlimted";
                mLoader = ToCombat;
    			break;
            case ScenseType.stEatLevel:
                _LoadSence = "sc_EatCombat";
                mLoader = ToCombat;
                break;
            case ScenseType.stHangUpLevel:
                _LoadSence = "sc_HangUpCombat";
                mLoader = ToCombat;
                break;
            case ScenseType.stBonusLevel:
                _LoadSence = "sc_BonusCombat";
                mLoader = ToCombat;
                break;
            case ScenseType.stKillingBattle:
                _LoadSence = "sc_KillingBattle";
                mLoader = ToCombat;
                break;
		}
        CURRENT = scense;
        if (!string.IsNullOrEmpty(_LoadSence))
        {
            StartCoroutine(LoadRunner(_LoadSence, _OnLoadFinished));
        }
    }

    IEnumerator LoadRunner(string _name, UnityEngine.Events.UnityAction _OnLoadFinished)
    {
        float _from = Time.time;
        if (mLoader != null)
        {
            mLoader.gameObject.SetActive(true);
            mLoader.LoaderState = BALoaderState.lsLoading;
        }
        // The loader stays visible in lsLoading for at least 0.1 seconds before the load begins.
        yield return new WaitForSeconds(0.1f);
        AsyncOperation async = SceneManager.LoadSceneAsync(_name);
        yield return 0;
        while (!async.isDone)
        {
            // Yielding a float only waits one frame; the progress value itself is not used.
            yield return async.progress;
            yield return new WaitForSeconds(0.04f);
        }
        float _pass = Time.time - _from;
        Debug.Log("[BAScense:Load:" + _name + "]  ===" + _pass);
        yield return new WaitForSeconds(0.04f);
        if (mLoader != null)
        {
            // The loader is switched to lsJumping only after the new scene has finished loading,
            // and before the callback runs.
            mLoader.LoaderState = BALoaderState.lsJumping;
        }
        if (_OnLoadFinished != null)
        {
            _OnLoadFinished();
        }
        yield return new WaitForSeconds(0.04f);
        // The loader is hidden 0.04 seconds after the callback.
        if (mLoader != null)
        {
            mLoader.gameObject.SetActive(false);
        }
        yield return 0;
    }

    /// <summary>
    /// Creates the singleton if none exists, so it can be called from any scene.
    /// </summary>
    public static void Load(ScenseType scense, UnityEngine.Events.UnityAction _OnLoadFinished = null)
    {
        Instance.ScenseLoad(scense, _OnLoadFinished);
    }
    protected Scene mMainScense;
    /// <summary>
    /// BALoader calls this with true when it jumps automatically; InitState clears the flag again.
    /// </summary>
    public void SetIsEnter(bool _bool)
    {
        IsEnter = _bool;
        if (!IsEnter)
        {

        }
    }
}
