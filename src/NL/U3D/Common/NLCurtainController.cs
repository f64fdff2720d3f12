/*
 * Fades a full-screen curtain in or out. CloseCurtain (direction +1) or OpenCurtain (direction -1)
 * activates the object and stores the finish callback. If no fade is running, it calls the start
 * hook and creates CurtainRunner. LateUpdate steps that enumerator once per frame; when it ends,
 * LateUpdate disables the component and calls OnFinish. The runner moves a 0-to-1 timer, maps it
 * through m_AnimCurve, clamps it, and passes it to DoCurtatinChange, which subclasses use to set
 * image alpha or a material cutoff.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using NL.U3D.Frame;

namespace NL.U3D.Common
{
    public abstract class CurtainController : UnityEngine.MonoBehaviour
    {
        public AnimationCurve m_AnimCurve;
        public float m_AnimTime = 1.0f;

        /// <summary>
        /// The runner reads this on every step, so changing it during a fade reverses the fade from
        /// its current point.
        /// </summary>
        protected int m_CurrentDirection = 1;
        private System.Action m_FinishMSG;

        /// <summary>
        /// Stepped by hand in LateUpdate rather than by StartCoroutine. Disabling the component
        /// when the fade ends stops LateUpdate while idle.
        /// </summary>
        private IEnumerator m_CurtainRunner;

        public void LateUpdate()
        {
            if (m_CurtainRunner != null && !m_CurtainRunner.MoveNext())
            {
                m_CurtainRunner = null;
                this.enabled = false;
                OnFinish();
            }
        }
        /// <summary>
        /// The callback is cleared and then runs once. An opening fade, which has a negative
        /// direction, hides the curtain object when it ends, unless the callback started another fade.
        /// </summary>
        protected virtual void OnFinish()
        {
            if (m_FinishMSG != null)
            {
                System.Action finishMSG = m_FinishMSG;
                m_FinishMSG = null;
                finishMSG();
            }
            if (m_CurrentDirection < 0 && m_CurtainRunner == null)
            {
                this.gameObject.SetActive(false);
            }
        }

        protected virtual void DoCurtatinChange(float _Alpha)
        {

        }

        IEnumerator CurtainRunner()
        {
            float Timer = 0f;

            // Opening runs the timer down from 1 to 0; closing runs it up from 0.
            if (m_CurrentDirection < 0)
            {
                Timer = 1.0f;
            }
            while (true)
            {
                // The yielded values are ignored because the enumerator is stepped by hand; each
                // yield is one LateUpdate.
                yield return 0;
                // Time.deltaTime is scaled, so a timeScale of 0.2 makes fades five times slower
                // and 0 stops them. With m_AnimTime 1 at 60 fps, each step adds 1/60.
                Timer += Time.deltaTime / this.m_AnimTime * m_CurrentDirection;
                DoCurtatinChange(Mathf.Clamp01(m_AnimCurve.Evaluate(Timer)));
                // && binds tighter than ||. The last value passed on is the curve just past 1 or
                // 0, clamped.
                if (m_CurrentDirection > 0 && Timer > 1.0f || m_CurrentDirection < 0 && Timer < 0f)
                {
                    break;
                }
            }

            // This extra yield delays OnFinish by one more LateUpdate after the final change.
            yield return 1;
        }

        protected virtual void OnStartCloseCurtain()
        {

        }

        public void CloseCurtain(System.Action _Callback)
        {
            if (!this.gameObject.activeInHierarchy)
                this.gameObject.SetActive(true);
            m_CurrentDirection = 1;
            m_FinishMSG = _Callback;
            // If a fade is already running, only the direction and callback change. The running
            // timer turns around, no start hook runs, and the earlier callback is replaced and
            // never called.
            if (m_CurtainRunner == null)
            {
                OnStartCloseCurtain();
                m_CurtainRunner = CurtainRunner();
                this.enabled = true;
            }
        }
        protected virtual void OnStartOpenCurtain()
        {

        }
        public void OpenCurtain(System.Action _Callback)
        {
            if (!this.gameObject.activeInHierarchy)
                this.gameObject.SetActive(true);
            m_CurrentDirection = -1;
            m_FinishMSG = _Callback;
            if (m_CurtainRunner == null)
            {
                OnStartOpenCurtain();
                m_CurtainRunner = CurtainRunner();
                this.enabled = true;
            }
        }
    }

    /// <summary>
    /// Fades by setting only the alpha of m_CurtainColor on the image. The RGB comes from the image
    /// only when an open starts, so a close before any open uses the default colour (0,0,0).
    /// </summary>
    public class CurtainController_Image : CurtainController
    {
        public Image m_CurtainImage;
        protected Material m_CurtainMaterial;
        protected Color m_CurtainColor;

        protected override void DoCurtatinChange(float _Alpha)
        {
            if (m_CurtainImage != null)
            {
                m_CurtainColor.a = _Alpha;
                m_CurtainImage.color = m_CurtainColor;
            }
        }

        protected override void OnStartCloseCurtain()
        {
            if (m_CurtainImage != null)
            {
                m_CurtainColor.a = 0.0f;
                m_CurtainImage.color = m_CurtainColor;
            }
        }
        protected override void OnStartOpenCurtain()
        {
            if (m_CurtainImage != null)
            {
                m_CurtainColor = m_CurtainImage.color;
                m_CurtainColor.a = 1.0f;
                m_CurtainImage.color = m_CurtainColor;
            }
        }
    }

    public class CurtainController_ImageAlphaCut : CurtainController
    {
        public Image m_CurtainImage;
        protected Material m_CurtainMaterial;
        protected Color m_CurtainColor;

        /// <summary>
        /// Caches the image's material and logs an error when it has no _Cutoff property.
        /// </summary>
        public void Awake()
        {
            if (m_CurtainImage != null)
            {
                m_CurtainMaterial = m_CurtainImage.material;
                if (m_CurtainMaterial == null || !m_CurtainMaterial.HasProperty("_Cutoff"))
                {
                    Debug.LogError("Curtain materila donot have property \"_Cutoff\"!!!");
                }
            }
        }

        protected override void DoCurtatinChange(float _Alpha)
        {
            // The clamped curve value drives _Cutoff directly.
            m_CurtainMaterial.SetFloat("_Cutoff", _Alpha);
        }

        protected override void OnStartCloseCurtain()
        {
            m_CurtainMaterial.SetFloat("_Cutoff", 1f);
        }
        protected override void OnStartOpenCurtain()
        {
            base.OnStartCloseCurtain();
            if (m_CurtainMaterial != null)
            {
                m_CurtainMaterial.SetFloat("_Cutoff", 0f);
            }
        }
    }

    /// <summary>
    /// Scene-loading curtain: before a close it picks black for the first scene and white
    /// otherwise, and it plays loading animator states.
    /// </summary>
    public class CurtainController_SceneLoading : CurtainController_Image
    {
        public NFSceneManager manager;
        public Animator loadingAnim;

        protected override void OnStartCloseCurtain()
        {
            // sceneIndex 0 or below selects black; the base hook then sets alpha to 0 on that
            // colour.
            if (manager.m_LocalSceneManager.sceneIndex <= 0)//如果是第一个场景
            {
                m_CurtainColor = Color.black;
            }
            else
            {
                m_CurtainColor = Color.white;
            }

            base.OnStartCloseCurtain();
        }

        protected override void OnFinish()
        {
            // The base call runs the callback first. If the callback starts an open, the direction
            // is -1 and the loading animation is skipped.
            base.OnFinish();
            if (loadingAnim != null && m_CurrentDirection > 0)
            {
                // CrossFade takes a normalized transition time, here half of the state length.
                loadingAnim.CrossFade("Loading_Anim", 0.5f);
            }
        }

        protected override void OnStartOpenCurtain()
        {
            // The base hook takes the image colour at full alpha, then the animator fades to
            // Loading_Init.
            base.OnStartOpenCurtain();
            if (loadingAnim != null)
            {
                loadingAnim.CrossFade("Loading_Init", 0.2f);
            }
        }
    }
}
