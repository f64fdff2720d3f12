/*
 * Runs one scene transition from inside the Loading scene. Behind a closing curtain it ends and
 * destroys the old scene's logic. It then unloads the old scene and loads the new one additively.
 * Behind an opening curtain it builds and starts the new scene. The static LoadScene goes through
 * LoadSceneProxy, which loads the Loading scene and calls StartLoadScene on the instance found
 * there. changeState and loadPercent track the phases for GetLoadPercent, and the object destroys
 * itself at the end.
 */
using System.Collections;
using System.Collections.Generic;


using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using NL.U3D.Common;

namespace NL.U3D.Frame
{
    /// <summary>
    /// 场景管理器框架,用于流程进度的控制
    /// </summary>
    public class NFSceneManager : MonoBehaviour
    {
        public const string LOADING_SCENE_PATH = "Scenes/Loading";

        /// <summary>
        /// 是否正在切换场景
        /// </summary>
        [SerializeField] private bool ChangingScene
        {
            get { return changeState > 0; }
        }

        /// <summary>
        /// Set by the first instance to start; instances that start later leave it unchanged.
        /// </summary>
        public static NFSceneManager instance;

        /// <summary>
        /// 局部场景管理器
        /// </summary>
        public NFSLocalSceneManager m_LocalSceneManager { get; private set; }

        /// <summary>
        /// 屏幕管理器
        /// </summary>
        public CurtainController screenCurtain;
        public bool waitForOpenCurtain;
        private bool openCurtainSignal = false;

        /// <summary>
        /// 0 idle, 1 ending old logic and closing the curtain, 2 destroying and loading, 3 opening
        /// the curtain and starting new logic.
        /// </summary>
        private int changeState;

        /// <summary>
        /// Scene-loading progress; ChangeToAntherLevel keeps it between 0.1 and 0.9 while loading,
        /// and it becomes 1 afterwards.
        /// </summary>
        private float loadPercent;

        [SerializeField]
        private string nextPath = string.Empty;

        void Start()
        {
            if (instance == null)
            {
                instance = this;
            }
        }

        public static void LoadScene(NFSLocalSceneManager _localMan,string _path)
        {
            // A missing local manager or an empty path makes the call do nothing.
            if (_localMan == null || string.IsNullOrEmpty(_path))
            {
                return;
            }
            // While a load is in progress, the request is dropped rather than queued.
            if (LoadSceneProxy.IsLoading)
            {
                return;
            }
            LoadSceneProxy _loader = LoadSceneProxy.CreateInstance();
            _loader.LoadScene(_localMan, _path);

            //关闭输入
            if (EventSystem.current != null)
            {
                // Turning off the EventSystem's object stops UI input during the transition.
                EventSystem.current.gameObject.SetActive(false);
            }
        }

        public void StartLoadScene(NFSLocalSceneManager _localMan, string _nextScene)
        {
            StartCoroutine(__ChangeScene(_localMan,_nextScene));
        }

        IEnumerator __ChangeScene(NFSLocalSceneManager _localMan, string _nextScene)
        {
            /*切屏_引擎_切屏_启动*/
            changeState = 1;

            // Holds the outgoing scene's manager at first. It is cleared after that scene's
            // destruction step, so the incoming scene's manager is looked up later.
            m_LocalSceneManager = _localMan;
            nextPath = _nextScene;

            //关闭当前场景的逻辑执行
            bool _curtainAnimFinish = false;

            /*I*/
            IEnumerator it_Being = OnSceneLoadBegin_BeforeCurtainClose();
            // Stepping an inner enumerator with MoveNext costs one frame per step. Whatever it
            // yields, such as a wait object, is discarded, so waits inside scene hooks last a
            // single frame.
            while (it_Being.MoveNext())
            {
                yield return null;
            }

            /*I*/

            _curtainAnimFinish = false;
            // The callback sets the local flag, and the loop below checks it once per frame.
            screenCurtain.CloseCurtain(() => { _curtainAnimFinish = true; });

            while (!_curtainAnimFinish)
            {
                yield return null;
            }
            /*II*/
            changeState = 2;
            loadPercent = 0;

            /*II*/
            it_Being = OnSceneLoadBegin_AfterCurtainClose();
            while (it_Being.MoveNext())
            {
                yield return null;
            }
            /*III*/
            /*场景切换部分*/
            IEnumerator SceneLoaderIT = ChangeToAntherLevel();
            while (SceneLoaderIT.MoveNext())
            {
                yield return null;
            }

            /*III*/
            loadPercent = 1f;

            Scene _targetScene = SceneManager.GetSceneByName(nextPath);

            // This object moves into the new scene before the Loading scene is unloaded, so the
            // unload does not destroy it and end this coroutine.
            SceneManager.MoveGameObjectToScene(gameObject, _targetScene);

            SceneManager.UnloadScene(LOADING_SCENE_PATH);

            yield return null;

            /*IV*/
            //场景载入完成之后的处理
            IEnumerator it_Finish = OnSceneLoadFinish_BeforeCurtainOpen();
            while (it_Finish.MoveNext())
            {
                yield return null;
            }

            /*IV*/
            changeState = 3;
            loadPercent = 1f;
            /*V*/             
            _curtainAnimFinish = false;
            screenCurtain.OpenCurtain(() => { _curtainAnimFinish = true; });

            while (!_curtainAnimFinish)
            {
                yield return null;
            }
            /*VI*/
            yield return null;
            it_Finish = OnSceneLoadFinish_AfterCurtainOpen();
            while (it_Finish.MoveNext())
            {
                yield return null;
            }
            /*VII*/
            changeState = 0;
            m_LocalSceneManager = null;

            // Destroyed 0.1 seconds later.
            GameObject.Destroy(gameObject, 0.1f);
        }

        /// <summary>
        /// 场景切换部分<para/>
        /// 1.在切换之前我们必须清除当前场景<para/>
        /// 2.加载一个新的场景
        /// </summary>
        /// <returns></returns>
        IEnumerator ChangeToAntherLevel()
        {
            // Unloads the first loaded scene whose build index differs from the Loading scene's,
            // then stops looking.
            int _loadingIndex = SceneManager.GetSceneByPath(NFSceneManager.LOADING_SCENE_PATH).buildIndex;
            int imax = SceneManager.sceneCount;
            for (int i = 0; i < imax; i++)
            {
                int _sceneIndex = SceneManager.GetSceneAt(i).buildIndex;
                if (_sceneIndex != _loadingIndex)
                {
                    SceneManager.UnloadScene(_sceneIndex);
                    break;
                }
            }
            yield return null;

            /*Load 场景*/
            AsyncOperation Loader = SceneManager.LoadSceneAsync(nextPath, LoadSceneMode.Additive);
            while (!Loader.isDone)
            {
                //加载进度保存在progress中
                loadPercent = 0.1f + (Loader.progress)*0.8f;
                yield return null;
            }
            
            yield return null;

            GameObject[] _gos = null;
            /*查找进物体，找到之后激活，使正式处理渐入。*/
            while(true)
            {
                // Waits until the new scene reports root objects, then makes it the active scene
                // so that objects created afterwards go into it.
                Scene _curScene = SceneManager.GetSceneByName(nextPath);
                _gos = _curScene.GetRootGameObjects();
                if (_gos.Length > 0)
                {
                    SceneManager.SetActiveScene(_curScene);
                    break;
                }
                yield return null;
            }

        }

        /// <summary>
        /// 处理需要在切屏之前首先处理的部分
        /// </summary>
        /// <returns></returns>
        IEnumerator OnSceneLoadBegin_BeforeCurtainClose()
        {
            if (m_LocalSceneManager != null)
            {
                IEnumerator it = m_LocalSceneManager.SceneLogicEnd();
                while (it != null && it.MoveNext())
                {
                    yield return null;
                }
            }
        }

        /// <summary>
        /// 处理当前场景的销毁过程
        /// </summary>
        private IEnumerator OnSceneLoadBegin_AfterCurtainClose()
        {
            if (m_LocalSceneManager != null)
            {
                IEnumerator it = m_LocalSceneManager.SceneDestruction();
                while (it != null && it.MoveNext())
                {
                    yield return null;
                }
            }
            yield return null;

            // Cleared so that OnSceneLoadFinish_BeforeCurtainOpen looks up the new scene's
            // manager.
            m_LocalSceneManager = null;
        }

        /// <summary>
        /// 配置新的即将被显示的场景，在淡入之前执行<para/>
        /// 首次执行时，在inspector中把场景管理器拖入对应场景<para/>
        /// </summary>
        private IEnumerator OnSceneLoadFinish_BeforeCurtainOpen()
        {
            if (m_LocalSceneManager == null)
            {
                IEnumerator iit = InitLocalSceneManager();
                while (iit != null && iit.MoveNext())
                {
                    yield return null;
                }
            }
            /*先运行初始化，再执行构造*/
            yield return null;
            if (m_LocalSceneManager != null)
            {
                IEnumerator keyObjectIT = m_LocalSceneManager.SceneConstruction();
                while (keyObjectIT != null && keyObjectIT.MoveNext())
                {
                    yield return null;
                }
            }
            yield return null;
        }

        /// <summary>
        /// 淡入之后的场景处理，开始场景逻辑
        /// </summary>
        private IEnumerator OnSceneLoadFinish_AfterCurtainOpen()
        {
            if (m_LocalSceneManager != null)
            {
                IEnumerator iit = m_LocalSceneManager.SceneLogicStart();
                while (iit != null && iit.MoveNext())
                {
                    yield return null;
                }
            }
            yield return null;

        }

        /// <summary>
        /// 初始化场景内的场景管理器
        /// </summary>
        IEnumerator InitLocalSceneManager()
        {
            Scene _curScene = SceneManager.GetSceneByName(nextPath);
            GameObject[] _gos = _curScene.GetRootGameObjects();
            foreach(GameObject _go in _gos)
            {
                // Takes the first root object carrying an NFSLocalSceneManager; a manager on a
                // child object is not found.
                m_LocalSceneManager = _go.GetComponent<NFSLocalSceneManager>();
                if(m_LocalSceneManager != null)
                {
                    break;
                }
            }
            if (m_LocalSceneManager != null)
            {
                m_LocalSceneManager.sceneIndex = _curScene.buildIndex;
            }
            yield return null;
            if (m_LocalSceneManager != null)
            {
                IEnumerator keyObjectIT = m_LocalSceneManager.InitManager();
                while (keyObjectIT != null && keyObjectIT.MoveNext())
                {
                    yield return null;
                }
            }
        }

        public float GetLoadPercent()
        {
            // -1 means no transition is running.
            if(changeState < 1)
            {
                return -1f;
            }
            if(m_LocalSceneManager != null)
            {
                // Averages scene loading and local construction; with loadPercent 1 and a
                // construct percent of 0.4, the result is 0.7.
                return (loadPercent*0.5f + m_LocalSceneManager.ConstructPercent()*0.5f);
            }
            return loadPercent;
        }

        public void SetOpenCurtaionSingal()
        {
            openCurtainSignal = true;
        }
    }
}
