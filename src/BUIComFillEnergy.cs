/*
 * Energy bar built on BUIComFillSingle: on enable it resets the fill and pops its scale from 0 to
 * 1 over 0.4 s, and Start wires the current hero's energy and state callbacks to it. Energy
 * changes set a new target fill, the normal state hides the power frame, and the power state shows
 * it and spawns a particle.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BUIComFillEnergy : BUIComFillSingle
{
    public GameObject PowerFrame;
    public GameObject PowerPart;
    public GameObject ObPool;
    public Vector2 PowerMaxPos = Vector2.zero;

    void Awake()
    {

    }
    protected override void OnEnable()
    {
        base.OnEnable();

        transform.localScale = Vector3.zero;
        transform.DOScale(new Vector3(1f, 1f, 1f), 0.4f);

       
    }

    // Use this for initialization
    void Start()
    {
        // HP初始化
        BMyFighter mf = BBase.MY.NowMyRole.NowFighter;
        if (mf != null)
        {
            BUHero h = mf.Hero;
            if (h != null)
            {
                // Plain assignment replaces any handler already on these hero callbacks.
                h.CALLBACK_onChangeEP = SetFillAmount;
                h.CALLBACK_onChangeStateNormal = TurnNormal;
                h.CALLBACK_onChangeStatePower = TurnPower;
            }
        }
    }
    /// <summary>
    /// 恢复到普通状态
    /// </summary>
    public void TurnNormal()
    {
        if (PowerFrame.activeInHierarchy)
        {
            PowerFrame.SetActive(false);
        }
    }
    /// <summary>
    /// 开启能量状态
    /// </summary>
    public void TurnPower()
    {
        if (!PowerFrame.activeInHierarchy)
        {
            PowerFrame.SetActive(true);
        }
        CreatePowerPerticle();
    }
    /// <summary>
    /// 创建能量的粒子
    /// </summary>
    public void CreatePowerPerticle()
    {
        if (PowerPart != null)
        {
            GameObject obj = Instantiate(PowerPart);
            // The Vector2 widens with z 0, and the particle is left unparented in the scene.
            obj.transform.position = PowerMaxPos;

        }
    }
}
