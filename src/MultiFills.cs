/*
 * Drives a row of TextureFill segments as one bar. fillAmount is clamped to 0-1 and eased into
 * fillAmountLast, and SetPer spreads that eased value over the segments: lower segments are full,
 * one is partial and higher ones are empty.
 */
using UnityEngine;

public class MultiFills : MonoBehaviour
{
    [HideInInspector]
    public float fillAmount = 1f;
    [SerializeField]
    private TextureFill[] textures;
    [SerializeField]
    public float lerpRate;

    private float fillAmountLast;
	// Use this for initialization
	void OnEnable()
    {
	}
	
    void Start()
    {
    }

	// Update is called once per frame
	void Update ()
    {
        fillAmount = Mathf.Clamp01(fillAmount);
        TickLerp();
        SetPer();
	}

    /// <summary>
    /// 更新lerp
    /// </summary>
    void TickLerp()
    {
        if (fillAmount == fillAmountLast)
            return;

        fillAmountLast = Mathf.Lerp(fillAmountLast, fillAmount, lerpRate * Time.deltaTime);

        if (Mathf.Abs(fillAmountLast - fillAmount) < 0.001f)
        {
            fillAmountLast = fillAmount;
        }
    }

    /// <summary>
    /// 设置面板百分比
    /// </summary>
    void SetPer()
    {
        if (fillAmount < 0)
        {
            fillAmount = 0;
        }
        else if(fillAmount > 1)
        {
            fillAmount = 1;
        }

        float key = 0;
        float value = textures.Length;
        float temp = textures.Length;
        for(int i = textures.Length - 1; i > -1; i--)
        {
            value = i;
            // Segment i covers the range (i/n, (i+1)/n]. For example, with 4 segments and 0.6,
            // segment 2 matches and gets 0.6*4 - 2 = 0.4.
            if((value / temp < fillAmountLast) && (fillAmountLast <= (value + 1)/ temp))
            {
                key = i;
                textures[i].fillAmount = fillAmountLast * temp - value;
            }
            else
            {
                // The loop runs from the top down, so key is already set when lower indices are
                // reached. If fillAmountLast is 0, no segment matches and key stays 0, so every
                // segment gets 0.
                if (i < key)
                {
                    textures[i].fillAmount = 1;
                }
                else
                {
                    textures[i].fillAmount = 0;
                }

                continue;
            }
        }
    }
}
