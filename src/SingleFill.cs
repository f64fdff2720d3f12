/*
 * Eases one TextureFill toward fillAmount each frame. The target is clamped to 0-1, and the
 * texture's value is lerped by lerpRate * deltaTime and snaps once within 0.001. Once the two
 * values are equal, no work is done.
 */
using UnityEngine;

public class SingleFill : MonoBehaviour
{
    [HideInInspector]
    public float fillAmount = 1f;
    [SerializeField]
    private TextureFill texture;
    [SerializeField]
    public float lerpRate;

    // Use this for initialization
    void OnEnable()
    {
        
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        SetPer();
    }

    /// <summary>
    /// 设置面板百分比
    /// </summary>
    void SetPer()
    {
        if (texture.fillAmount == fillAmount)
            return;

        if (fillAmount < 0)
        {
            fillAmount = 0;
        }
        else if (fillAmount > 1)
        {
            fillAmount = 1;
        }

        texture.fillAmount = Mathf.Lerp(texture.fillAmount, fillAmount, lerpRate * Time.deltaTime);

        if (Mathf.Abs(texture.fillAmount - fillAmount) < 0.001f)
        {
            texture.fillAmount = fillAmount;
        }
    }
}
