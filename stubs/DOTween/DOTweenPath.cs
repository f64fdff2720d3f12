// Stand-in for DOTween Pro's DOTweenPath component: a path set in the inspector, played on its own transform.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenPath : MonoBehaviour
    {
        public float delay;
        public float duration = 1f;
        public Ease easeType = Ease.OutQuad;
        public int loops = 1;
        public LoopType loopType = LoopType.Restart;
        public bool autoPlay = true;
        public bool isLocal;
        public bool isSpeedBased;
        public bool relative;
        public bool isClosedPath;
        public PathType pathType = PathType.Linear;
        public PathMode pathMode = PathMode.Full3D;
        public int pathResolution = 10;
        public List<Vector3> wps = new List<Vector3>();

        /// <summary>With autoPlay, builds the path tween from the fields above and plays it.</summary>
        void Start()
        {
            if (!autoPlay || wps == null || wps.Count == 0) return;
            Vector3[] points = wps.ToArray();
            var t = isLocal ? transform.DOLocalPath(points, duration, pathType, pathMode, pathResolution)
                            : transform.DOPath(points, duration, pathType, pathMode, pathResolution);
            t.SetOptions(isClosedPath).SetDelay(delay).SetEase(easeType).SetLoops(loops, loopType)
                .SetSpeedBased(isSpeedBased).SetRelative(relative);
        }
    }
}
