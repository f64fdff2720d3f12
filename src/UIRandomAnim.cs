/*
 * Gives the Animator a random playback speed between randomMin and randomMax, once. Each frame it
 * compares the current state on layer 1 with the listed state paths. On the first match it sets
 * the speed and stops checking for good.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 随机播放速度
/// </summary>
[RequireComponent(typeof(Image))]
public class UIRandomAnim : MonoBehaviour
{
    /// <summary>随机播放速度范围</summary>
    public float randomMin = 0.8f, randomMax = 1.2f;
    public string[] fullPathHash;
    private Animator animator;
    private bool isInit;
    void Awake()
    {
        if (this.animator == null)
        {
            this.animator = GetComponent<Animator>();
        }

        this.isInit = false;
    }

    void Update()
    {
        RandomPlaySpeed();
    }

    /// <summary>
    /// 随机播放速度
    /// </summary>
    void RandomPlaySpeed()
    {
        if (this.isInit == true)
        {
            return;
        }

        if (this.animator != null && fullPathHash != null)
        {
            // Index 1 is the Animator's second layer, so the state is read there and not from the
            // base layer.
            AnimatorStateInfo animatorInfo = animator.GetCurrentAnimatorStateInfo(1);
            foreach (string str in fullPathHash)
            {
                if (animatorInfo.fullPathHash == Animator.StringToHash(str))
                {
                    animator.speed = Random.Range(randomMin, randomMax);
                    isInit = true;
                }
            }
        }
    }
}
