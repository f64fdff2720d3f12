/*
 * Starts a scene transition by loading the Loading scene additively and handing the rest of the
 * work to the NFSceneManager found in it. One hidden proxy object is created on demand and kept in
 * a static field. LoadScene runs DoLoad as a coroutine on that object. IsLoading reports the
 * proxy's flag until the hand-off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

namespace NL.U3D.Frame
{
    /// <summary>
    /// 负责转换场景的协程
    /// </summary>
    public class LoadSceneProxy : MonoBehaviour
    {
        private static LoadSceneProxy instance;

        /// <summary>
        /// True from LoadScene until DoLoad has called StartLoadScene, so IsLoading covers only the
        /// loading of the Loading scene, not the whole transition.
        /// </summary>
        private bool loadingState = false;

        private void Awake()
        {
            instance = this;
        }

        public static bool IsLoading
        {
            get
            {
                // Unity makes a destroyed component compare equal to null, so after FinishLoading
                // this returns false as well.
                if (instance == null) return false;
                return instance.loadingState;
            }
        }

        public static void FinishLoading()
        {
            if (instance == null) return;
            Destroy(instance.gameObject);
        }

        /// <summary>
        /// 创建
        /// </summary>
        public static LoadSceneProxy CreateInstance()
        {
            if(instance == null)
            {
                GameObject _go = new GameObject("[LoadingProxy]");
                // HideAndDontSave keeps the proxy object out of the hierarchy and out of saved
                // scenes.
                _go.hideFlags = HideFlags.HideAndDontSave;
                instance = _go.AddComponent<LoadSceneProxy>();
            }
            return instance;
        }

        /// <summary>
        /// 加载场景
        /// </summary>
        public void LoadScene(NFSLocalSceneManager _localMan, string _nextScene)
        {
            // A second request while a load is running is ignored, not queued.
            if(loadingState)
            {
                return;
            }
            loadingState = true;
            StartCoroutine(DoLoad(_localMan, _nextScene));
        }

        private IEnumerator DoLoad(NFSLocalSceneManager _localMan, string _nextScene)
        {
            AsyncOperation _syncer = SceneManager.LoadSceneAsync("Scenes/Loading", LoadSceneMode.Additive);
            _syncer.allowSceneActivation = true;
            while (!_syncer.isDone)
            {
                yield return null;
            }
            
            Scene loading = SceneManager.GetSceneByName("Scenes/Loading");
            GameObject[] _loadingSceneGOs = loading.GetRootGameObjects();
            NFSceneManager sceneManager = null;
            // The first root object of the Loading scene that carries an NFSceneManager is used.
            foreach (GameObject go in _loadingSceneGOs)
            {
                sceneManager = go.GetComponent<NFSceneManager>();
                if (sceneManager != null)
                {
                    break;
                }
            }
            sceneManager.StartLoadScene(_localMan, _nextScene);
            loadingState = false;
        }

    }
}
