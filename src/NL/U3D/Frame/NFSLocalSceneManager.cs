/*
 * Base class for the per-scene component that NFSceneManager drives during a transition. For the
 * outgoing scene it calls SceneLogicEnd and then SceneDestruction. For the incoming scene it calls
 * InitManager, SceneConstruction and SceneLogicStart. Each step is an enumerator advanced once per
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace NL.U3D.Frame
{
	public abstract class NFSLocalSceneManager : MonoBehaviour
	{
        /// <summary>
        /// Set to the scene's build index when NFSceneManager finds this component.
        /// </summary>
        public int sceneIndex;

        protected float m_ConstcutPerent;

        /// <summary>
        /// 对场景载入的过程管理器的初始化
        /// </summary>
        /// <returns>当前发给进度条或者载入页面的信息百分比</returns>
        public abstract IEnumerator<int> InitManager();

        /// <summary>
        /// 当前场景对象的构建<para/>
        /// 把场景加载出来后，<para/>
        /// 对场景内的物体和组件进行配置<para/>
        /// 渐入屏幕后，执行场景内物体的循环
        /// </summary>
        public abstract IEnumerator SceneConstruction();

        /// <summary>
        /// 场景逻辑处理的开始部分<para/>
        /// 与构造同时进行
        /// </summary>
        public abstract IEnumerator SceneLogicStart();

        /// <summary>
        /// 正在加载下一关卡之前关闭当前场景逻辑的工作
        /// </summary>
        public abstract IEnumerator SceneLogicEnd();

        /// <summary>
        /// 场景销毁前的处理 
        /// </summary>
        public abstract IEnumerator SceneDestruction();

        /// <summary>
        /// NFSceneManager averages this value with its own load progress while this manager is set.
        /// </summary>
        public virtual float ConstructPercent()
        {
            return m_ConstcutPerent;
        }
    }
}
