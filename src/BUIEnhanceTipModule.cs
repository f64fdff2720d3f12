/*
 * Plays the enhancement success popup. It scales in an icon, then an attribute panel whose bars
 * show attack, health and critical values for a fighter, or attack and health for a role, and then
 * closes on a timer. OnEnable resets the working timings and flags and starts StartShowInfo, which
 * grows the icon, then the panel, and waits on mIsCompleteAttributeFill before CloseModuleWithAnim
 * shrinks both and closes the module. The mLast* fields give each bar its starting value, and zero
 * means the current level is used instead; fill completion callbacks set the flag. A pointer press
 * after the icon phase cuts the sequence short, and the parent's mask image is enabled only while
 * the module is open.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// IPointerDownHandler lets a press on this object skip the rest of the sequence; see
/// OnPointerDown.
/// </summary>
public class BUIEnhanceTipModule : BUIBaseModule, IPointerDownHandler
{ 
    /// <summary>
    /// 强化成功图标
    /// </summary>
    public Image EnhanceSuccessImg;

    /// <summary>
    /// 属性面板
    /// </summary>
    public GameObject AttributeGo;

    /// <summary>
    /// 战斗力面板
    /// </summary>
    public GameObject CombatPointPanelGo;

    /// <summary>
    /// 战斗力值
    /// </summary>
    public BUIRockNum_Text CombatPointTx;

    /// <summary>
    /// 攻击属性面板
    /// </summary>
    public GameObject AttPanelGo;

    /// <summary>
    /// 攻击属性填充图片
    /// </summary>
    public BUIComFillMultitude AttFillImg;

    /// <summary>
    /// 攻击属性特效
    /// </summary>
    public BUIHangarScale AttFillEffect;

    /// <summary>
    /// 生命属性面板
    /// </summary>
    public GameObject HpPanelGo;

    /// <summary>
    /// 生命属性填充图片
    /// </summary>
    public BUIComFillMultitude HPFillImg;

    /// <summary>
    /// 生命属性特效
    /// </summary>
    public BUIHangarScale HpFillEffect;

    /// <summary>
    /// 致命属性面板
    /// </summary>
    public GameObject CrtPanelGo;

    /// <summary>
    /// 致命属性填充图片
    /// </summary>
    public BUIComFillMultitude CRTFillImg;

    /// <summary>
    /// 致命属性特效
    /// </summary>
    public BUIHangarScale CrtFillEffect;

    /// <summary>
    /// 攻击属性增幅箭头
    /// </summary>
    public Image AttUpImg;

    /// <summary>
    /// 生命属性增幅箭头
    /// </summary>
    public Image HpUpImg;

    /// <summary>
    /// 致命属性增幅箭头
    /// </summary>
    public Image CrtUpImg;

    /// <summary>
    /// 是否运动战斗力
    /// </summary>
    private bool mIsRunningCombatPoint = true;

    /// <summary>
    /// Cache behind MaskPlane, filled on the first access that finds an Image on the parent.
    /// </summary>
    private Image m_MaskPlane;
    /// <summary>
    /// 蒙版
    /// </summary>
    public Image MaskPlane
    {
        get
        {
            // The lookup repeats on each access until an Image is found, so without a parent or
            // without an Image on it MaskPlane returns null and the open and close overrides skip
            // the mask.
            if(m_MaskPlane == null && transform.parent != null)
            {
                m_MaskPlane = transform.parent.gameObject.GetComponent<Image>();
            }
            return m_MaskPlane;
        }
    }

    /// <summary>
    /// UI消息类型
    /// </summary>
    private UIHangarData.HangarMsgType mMsgType;

    /// <summary>
    /// 角色
    /// </summary>
    private BHRole mRole;

    /// <summary>
    /// 我的角色
    /// </summary>
    private BMyRole mMyRole;

    /// <summary>
    /// 战机
    /// </summary>
    private BHFighter mFighter;

    /// <summary>
    /// 我的战机
    /// </summary>
    private BMyFighter mMyFighter;

    /// <summary>
    /// 上次战斗力
    /// </summary>
    private float mLastCombatPoint;

    /// <summary>
    /// 上次攻击力
    /// </summary>
    private float mLastAttPoint;

    /// <summary>
    /// 上次生命值
    /// </summary>
    private float mLastHealthPoint;

    /// <summary>
    /// 上次致命值
    /// </summary>
    private float mLastCrtPoint;

    /// <summary>
    /// 动画缓动效果
    /// </summary>
    public Ease ShowEaseType = Ease.OutBack;

    /// <summary>
    /// 显示强化成功图标持续时间
    /// </summary>
    public float ShowSuccessDurationTime = 0.3f;

    /// <summary>
    /// 显示属性面板持续时间
    /// </summary>
    public float ShowAttrDurationTime = 0.3f;

    /// <summary>
    /// 关闭持续时间
    /// </summary>
    public float CloseDurationTime = 0.3f;

    /// <summary>
    /// 显示间隔时间
    /// </summary>
    public float ShowIntervalTime = 0.3f;

    /// <summary>
    /// Working copies of the public timings. OnEnable refreshes them and OnPointerDown zeroes the
    /// show and interval ones, which leaves the inspector values intact for the next enable.
    /// </summary>
    private float mShowSuccessDurationTime;

    private float mShowAttrDurationTime;

    private float mCloseDurationTime;

    private float mShowIntervalTime;

    /// <summary>
    /// Handle of the running StartShowInfo coroutine, kept so OnPointerDown can stop it.
    /// </summary>
    private Coroutine ShowInfoCort;

    /// <summary>
    /// Tweens of the icon and the panel, checked by OnPointerDown so it kills only the ones still
    /// playing.
    /// </summary>
    private Tweener SuccessTweener;

    private Tweener AttrPanelTweener;

    /// <summary>
    /// Set once the icon phase has ended; until then OnPointerDown ignores presses.
    /// </summary>
    private bool mIsHadShewSuccessAnim;

    /// <summary>
    /// Gate the coroutine polls before closing; a bar's fill completion callback or OnPointerDown
    /// sets it.
    /// </summary>
    private bool mIsCompleteAttributeFill;

    private void OnEnable()
    {
        mShowSuccessDurationTime = ShowSuccessDurationTime;
        mShowAttrDurationTime = ShowAttrDurationTime;
        mCloseDurationTime = CloseDurationTime;
        mShowIntervalTime = ShowIntervalTime;
        // These flags are cleared on every enable because a previous showing may have left them
        // set.
        mIsCompleteAttributeFill = false;
        SuccessTweener = null;
        AttrPanelTweener = null;
        mIsHadShewSuccessAnim = false;
        // Each enable starts the whole sequence again, using the values reset above.
        ShowInfoCort = StartCoroutine(StartShowInfo());
    }

    protected void Start()
    {
    }
    public override void InitBaseMoudle(NL.U3D.UI.WindowFram.WindowBehaviour _ParentWindow, object[] _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);

        // Hides the module straight after base initialisation, so it stays closed with its mask
        // off until OpenUIModule.
        CloseUIModule();
    }

    public override void CallUIModuleDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);

        // Handles the message locally as well as in the base.
        DealWithMsg(_Msg, _HParam, _LParam, _Data);
    }

    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);

        DealWithMsg(_Msg, _HParam, _LParam, _Data);

        // Without a parent window the message goes no further than this module.
        if (m_ParentWindow != null)
        {
            m_ParentWindow.OnUIModuleCall(this, _Msg, _HParam, _LParam, _Data);
        }
    }

    /// <summary>
    /// 初始化强化提示模块
    /// </summary>
    private void InitFighterEnhanceTipModule()
    {
        // Fighter layout: the icon and panel start at zero scale, ready to grow; the combat point,
        // attack, health and critical panels are shown and the up arrows are hidden.
        if (EnhanceSuccessImg != null)
        {
            EnhanceSuccessImg.transform.localScale = Vector3.zero;
        }
        if (AttributeGo != null)
        {
            AttributeGo.transform.localScale = Vector3.zero;
        }
        if (CombatPointPanelGo != null)
        {
            CombatPointPanelGo.SetActive(true);
        }
        if (CombatPointTx != null)
        {
            // The counter starts at the previous combat point, truncated to int, so the later Num
            // assignment has an old value to change from.
            CombatPointTx.ResetNum((int)mLastCombatPoint);
        }
        if (AttPanelGo != null)
        {
            AttPanelGo.SetActive(true);
        }
        if (AttFillImg != null)
        {
            // Zero in mLastAttPoint means no previous value, so the bar starts at the current
            // level instead. A level maps to a fill by dividing by 20, so level 5 gives 0.25; the
            // 1f keeps that division in floating point.
            if (mLastAttPoint == 0 && mMyFighter != null)
            {
                AttFillImg.SetFillAmount(1f * mMyFighter.LV_ATT / 20);
            }
            else
            {
                AttFillImg.SetFillAmount(1f * mLastAttPoint / 20);
            }
        }
        if (HpPanelGo != null)
        {
            HpPanelGo.SetActive(true);
        }
        if (HPFillImg != null)
        {
            // Health follows the attack rule: zero falls back to the current level, and the fill
            // is the level divided by 20.
            if (mLastHealthPoint == 0 && mMyFighter != null)
            {
                HPFillImg.SetFillAmount(1f * mMyFighter.LV_HP / 20);
            }
            else
            {
                HPFillImg.SetFillAmount(1f * mLastHealthPoint / 20);
            }
        }
        if (CrtPanelGo != null)
        {
            CrtPanelGo.SetActive(true);
        }
        if (CRTFillImg != null)
        {
            if (mLastCrtPoint == 0 && mMyFighter != null)
            {
                CRTFillImg.SetFillAmount(1f * mMyFighter.LV_CRT / 20);
            }
            else
            {
                CRTFillImg.SetFillAmount(1f * mLastCrtPoint / 20);
            }
        }
        // The arrows stay hidden until the fill step turns on the ones whose stat has a previous
        // value.
        if (AttUpImg != null)
        {
            AttUpImg.gameObject.SetActive(false);
        }
        if (HpUpImg != null)
        {
            HpUpImg.gameObject.SetActive(false);
        }
        if (CrtUpImg != null)
        {
            CrtUpImg.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 初始化强化提示模块
    /// </summary>
    private void InitRoleEnhanceTipModule()
    {
        // Role layout: like the fighter one, but the combat point and critical panels are hidden
        // and the bars are scaled against the role's level table.
        if (EnhanceSuccessImg != null)
        {
            EnhanceSuccessImg.transform.localScale = Vector3.zero;
        }
        if (AttributeGo != null)
        {
            AttributeGo.transform.localScale = Vector3.zero;
        }
        if (CombatPointPanelGo != null)
        {
            CombatPointPanelGo.SetActive(false);
        }
        if (CombatPointTx != null)
        {
            CombatPointTx.ResetNum((int)mLastCombatPoint);
        }
        if (AttPanelGo != null)
        {
            AttPanelGo.SetActive(true);
        }
        // The bars divide by the stat of the last entry in mRole.Levels, so att 120 against a
        // last-entry att of 400 fills 0.3. Last() throws if Levels is empty.
        if (AttFillImg != null && mRole != null)
        {
            if (mLastAttPoint == 0 && mMyRole != null)
            {
                AttFillImg.SetFillAmount(1f * mMyRole.LevelInfo.att / mRole.Levels.Last().Value.att);
            }
            else
            {
                AttFillImg.SetFillAmount(1f * mLastAttPoint / mRole.Levels.Last().Value.att);
            }
        }
        if (HpPanelGo != null)
        {
            HpPanelGo.SetActive(true);
        }
        // Health uses the same rule, and zero in mLastHealthPoint falls back to the role's current
        // hp.
        if (HPFillImg != null && mRole != null)
        {
            if (mLastHealthPoint == 0 && mMyRole != null)
            {
                HPFillImg.SetFillAmount(1f * mMyRole.LevelInfo.hp / mRole.Levels.Last().Value.hp);
            }
            else
            {
                HPFillImg.SetFillAmount(1f * mLastHealthPoint / mRole.Levels.Last().Value.hp);
            }
        }
        if (CrtPanelGo != null)
        {
            CrtPanelGo.SetActive(false);
        }
        if (AttUpImg != null)
        {
            AttUpImg.gameObject.SetActive(false);
        }
        if (HpUpImg != null)
        {
            HpUpImg.gameObject.SetActive(false);
        }
        if (CrtUpImg != null)
        {
            CrtUpImg.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 依次播放强化动画
    /// </summary>
    /// <returns></returns>
    private IEnumerator StartShowInfo()
    {
        // With the default 0.3 s timings, the icon starts at 0.5 s, the panel at 1.1 s and the
        // values at 1.7 s. Polling and a further 0.5 s follow, so a full run lasts at least 2.2 s.
        yield return new WaitForSeconds(0.5f);
        //1.顺序展示强化成功图标
        ShowEnhanceSuccessImg();
        // This wait covers the icon's grow time plus the gap before the panel.
        yield return new WaitForSeconds(mShowIntervalTime + mShowSuccessDurationTime);
        //2.顺序展示属性面板和属性向上箭头
        mIsHadShewSuccessAnim = true;
        ShowAttributePanel();
        yield return new WaitForSeconds(mShowIntervalTime + mShowAttrDurationTime);
        //3.动态展示属性面板数值变化
        ShowAttributeValue();
        //3.1动画完成后关闭面板
        while (!mIsCompleteAttributeFill)
        {
            yield return new WaitForSeconds(0.3f);
        }
        yield return new WaitForSeconds(0.5f);
        // CloseUIModule itself runs later, from the close tween's completion callback.
        CloseModuleWithAnim();
    }

    /// <summary>
    /// 展示强化成功图标
    /// </summary>
    private void ShowEnhanceSuccessImg()
    {
        // With no icon assigned, no tween is made and SuccessTweener stays null, which
        // OnPointerDown checks for.
        if (EnhanceSuccessImg != null)
        {
            //1.放大显示强化成功图标
            SuccessTweener = EnhanceSuccessImg.transform.DOScale(Vector3.one, mShowSuccessDurationTime)
                                .SetEase(ShowEaseType).OnStart(() => {
                                // The scale goes back to zero as the tween begins, so the icon
                                // grows from nothing along the ShowEaseType curve.
                                EnhanceSuccessImg.transform.localScale = Vector3.zero;
                            });
        }
    }

    /// <summary>
    /// 展示属性面板
    /// </summary>
    private void ShowAttributePanel()
    {
        //2.展示属性面板
        if (AttributeGo != null)
        {
            // The panel uses the same grow-from-zero tween, and its handle lets OnPointerDown kill
            // it if it is still running.
            AttrPanelTweener = AttributeGo.transform.DOScale(Vector3.one, mShowAttrDurationTime).SetEase(ShowEaseType)
                                .OnStart(() =>
                                {
                                    AttributeGo.transform.localScale = Vector3.zero;
                                });
        }
    }

    /// <summary>
    /// 展示属性数值变化（动态）
    /// </summary>
    private void ShowAttributeValue()
    {
    }

    /// <summary>
    /// 播放角色强化成功效果
    /// </summary>
    private void ShowRoleAttributeValue()
    {
        // Only stats with a nonzero previous value get the effect, the arrow and an animated fill
        // to the current value. The fill's completion callback opens the coroutine's close gate.
        if (mLastAttPoint != 0)
        {
            if (AttFillEffect != null)
            {
                AttFillEffect.PlayScaleAnim();
            }
            if (AttUpImg != null)
            {
                AttUpImg.gameObject.SetActive(true);
            }
            if (AttFillImg != null && mMyRole != null && mRole != null)
            {
                AttFillImg.SetFillAmount(1f * mMyRole.LevelInfo.att / mRole.Levels.Last().Value.att, () => { mIsCompleteAttributeFill = true; });
            }
        }

        if (mLastHealthPoint != 0)
        {
            if (HpFillEffect != null)
            {
                HpFillEffect.PlayScaleAnim();
            }
            if (HpUpImg != null)
            {
                HpUpImg.gameObject.SetActive(true);
            }
            if (HPFillImg != null && mMyRole != null && mRole != null)
            {
                // Whichever bar finishes first sets the flag. If both previous values are zero, no
                // fill starts here and this method never sets the flag.
                HPFillImg.SetFillAmount(1f * mMyRole.LevelInfo.hp / mRole.Levels.Last().Value.hp, () => { mIsCompleteAttributeFill = true; });
            }
        }
    }

    /// <summary>
    /// 播放战机强化成功效果
    /// </summary>
    private void ShowFighterAttributeValue()
    {
        // The counter gets the new combat point, truncated to int; ResetNum gave it the old one
        // during init.
        if (CombatPointTx != null && mMyFighter != null)
        {
            CombatPointTx.Num = (int)mMyFighter.FighterCombatPoint;
        }

        // Each stat with a nonzero previous value plays its effect, shows its arrow and fills to
        // the current level divided by 20.
        if (mLastAttPoint != 0)
        {
            if (AttFillEffect != null)
            {
                AttFillEffect.PlayScaleAnim();
            }
            if (AttUpImg != null)
            {
                AttUpImg.gameObject.SetActive(true);
            }
            if (AttFillImg != null && mMyFighter != null)
            {
                AttFillImg.SetFillAmount(1f * mMyFighter.LV_ATT / 20, () => { mIsCompleteAttributeFill = true; } );
            }
        }

        if (mLastHealthPoint != 0)
        {
            if (HpFillEffect != null)
            {
                HpFillEffect.PlayScaleAnim();
            }
            if (HpUpImg != null)
            {
                HpUpImg.gameObject.SetActive(true);
            }
            if (HPFillImg != null && mMyFighter != null)
            {
                HPFillImg.SetFillAmount(1f * mMyFighter.LV_HP / 20, () => { mIsCompleteAttributeFill = true; });
            }
        }

        if (mLastCrtPoint != 0)
        {
            if (CrtFillEffect != null)
            {
                CrtFillEffect.PlayScaleAnim();
            }
            if (CrtUpImg != null)
            {
                CrtUpImg.gameObject.SetActive(true);
            }
            if (CRTFillImg != null && mMyFighter != null)
            {
                CRTFillImg.SetFillAmount(1f * mMyFighter.LV_CRT / 20, () => { mIsCompleteAttributeFill = true; });
            }
        }   
    }

    /// <summary>
    /// 关闭模块
    /// </summary>
    private void CloseModuleWithAnim()
    {
        // Both parts shrink over mCloseDurationTime. OnPointerDown does not zero that timing, so a
        // skipped sequence still animates out.
        if(EnhanceSuccessImg != null)
        {
            EnhanceSuccessImg.transform.DOScale(0, mCloseDurationTime);
        }
        if (AttributeGo != null)
        {
            // Only the panel's tween closes the module on completion, so with AttributeGo
            // unassigned the icon shrinks but the module stays open.
            AttributeGo.transform.DOScale(0, mCloseDurationTime).OnComplete(() =>
            {
                CloseUIModule();
            });
        }
    }

    /// <summary>
    /// 处理消息
    /// </summary>
    private void DealWithMsg(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        UIHangarData.HangarMsgType MsgType = (UIHangarData.HangarMsgType)_HParam;
    }

    public override void CloseUIModule()
    {
        // The mask image is turned off before the base close and turned on before the base open.
        if(MaskPlane != null)
        {
            MaskPlane.enabled = false;
        }
        base.CloseUIModule();
    }

    public override void OpenUIModule()
    {
        if(MaskPlane != null)
        {
            MaskPlane.enabled = true;
        }
        base.OpenUIModule();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Presses before the icon phase ends are ignored.
        if (mIsHadShewSuccessAnim)
        {
            // Stopping the coroutine cancels whatever steps it has left, so the close below is the
            // one that ends the popup.
            StopCoroutine(ShowInfoCort);
            mIsRunningCombatPoint = false;
            // Raising the flag and zeroing the show timings leaves nothing of the sequence
            // pending.
            mIsCompleteAttributeFill = true;
            mShowSuccessDurationTime = 0;
            mShowAttrDurationTime = 0;
            mShowIntervalTime = 0;
            // DOKill stops a grow tween that is still running, so it does not compete with the
            // shrink tween started below.
            if(SuccessTweener != null && SuccessTweener.IsPlaying() == true)
            {
                EnhanceSuccessImg.transform.DOKill();
            }
            if (AttrPanelTweener != null && AttrPanelTweener.IsPlaying() == true)
            {
                AttributeGo.transform.DOKill();
            }
            CloseModuleWithAnim();
        }
    }
}
