// Stand-in for the camera-shake asset's CameraShake (DemoProject.CameraCtrl.CamShake): shakes its transform over the following frames.
using System.Collections.Generic;
using UnityEngine;

namespace DemoProject.CameraCtrl.CamShake
{
    /// <summary>
    /// Each DoShake plays numberOfShakes swings: the transform moves out to a random offset of up to
    /// shakeAmount * distance per axis (rotationAmount * distance degrees for rotation) and back, the
    /// direction flipping every swing; speed is swings per second, and each swing's distance and speed
    /// shrink by the factor (1 - decay). Offsets are added to localPosition/localEulerAngles and taken off
    /// again, so the transform ends where it was (or where something else moved it meanwhile).
    /// </summary>
    public class CameraShake : MonoBehaviour
    {
        public static CameraShake instance;

        class Shake
        {
            public int left;
            public Vector3 amount, rotationAmount, direction;
            public float distance, speed, decay, progress;
            public bool multiplyByTimeScale;
        }

        readonly List<Shake> shakes = new List<Shake>();
        Vector3 appliedOffset, appliedRotation;
        Vector3 restPosition, restRotation, setPosition, setRotation;
        bool applied;

        void Awake()
        {
            instance = this;
        }

        void OnDisable()
        {
            shakes.Clear();
            Update();
        }

        void OnDestroy()
        {
            if (instance == this) instance = null;
        }

        public void DoShake(int numberOfShakes, Vector3 shakeAmount, Vector3 rotationAmount, float distance, float speed, float decay, bool multiplyByTimeScale)
        {
            if (numberOfShakes <= 0 || speed <= 0f) return;
            Shake s = new Shake { left = numberOfShakes, amount = shakeAmount, rotationAmount = rotationAmount, distance = distance,
                speed = speed, decay = Mathf.Clamp01(decay), multiplyByTimeScale = multiplyByTimeScale };
            s.direction = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
            shakes.Add(s);
        }

        void Update()
        {
            Vector3 offset = Vector3.zero;
            Vector3 rotation = Vector3.zero;
            for (int i = shakes.Count - 1; i >= 0; i--)
            {
                Shake s = shakes[i];
                s.progress += (s.multiplyByTimeScale ? Time.deltaTime : Time.unscaledDeltaTime) * s.speed;
                while (s.progress >= 1f && s.left > 0)
                {
                    s.progress -= 1f;
                    s.left--;
                    s.distance *= 1f - s.decay;
                    s.speed *= 1f - s.decay;
                    s.direction = new Vector3(-Mathf.Sign(s.direction.x) * Random.Range(0f, 1f), -Mathf.Sign(s.direction.y) * Random.Range(0f, 1f),
                        -Mathf.Sign(s.direction.z) * Random.Range(0f, 1f));
                }
                if (s.left <= 0 || s.speed <= 0f)
                {
                    shakes.RemoveAt(i);
                    continue;
                }
                float weight = Mathf.Sin(s.progress * Mathf.PI) * s.distance;
                offset += new Vector3(s.amount.x * s.direction.x, s.amount.y * s.direction.y, s.amount.z * s.direction.z) * weight;
                rotation += new Vector3(s.rotationAmount.x * s.direction.x, s.rotationAmount.y * s.direction.y, s.rotationAmount.z * s.direction.z) * weight;
            }
            if (!applied && shakes.Count == 0) return;
            // Rest where the shake left it, unless something else moved the transform since.
            Vector3 current = transform.localPosition;
            if (!applied || current != setPosition) restPosition = current - appliedOffset;
            transform.localPosition = restPosition + offset;
            setPosition = transform.localPosition;
            if (rotation != Vector3.zero || appliedRotation != Vector3.zero)
            {
                current = transform.localEulerAngles;
                if (!applied || current != setRotation) restRotation = current - appliedRotation;
                transform.localEulerAngles = restRotation + rotation;
                setRotation = transform.localEulerAngles;
            }
            appliedOffset = offset;
            appliedRotation = rotation;
            applied = shakes.Count > 0;
        }
    }
}
