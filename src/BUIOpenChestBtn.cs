/*
 * Shows one chest on the progress bar and forwards its clicks. InitButton binds it to the progress
 * module and to a chest index, which also indexes BBase.MY.MyChestGift. SetChestImage then picks
 * the sprite from the chest's gift state and starts or stops a looping shake. A message with
 * HParam 1 redraws it, and a click goes through the module's Owner to the chest popup.
 */
using UnityEngine;
using UnityEngine.UI;
using BTaskData;

using DG.Tweening;

public class BUIOpenChestBtn : BUIBaseButtonComponent
{
    public int ChestIndex;

    public Image ChestShowImage;

    public Sprite FinishSprite;
    public Sprite SleepSprite;

    public BUIAWTaskChestProgressModule CurPrograssManager;
    public ICSoundEFF Mod_Sound_Open;
    public ICSoundEFF Mod_Sound_Close;

    /// <summary>
    /// First tween of the running shake chain; null while no shake runs.
    /// </summary>
    private Tweener mTweener;

    public float ShakeDuration = 0.5f;

    public float ShakeWaitTime = 1f;

    public DG.Tweening.Ease ShakeType = DG.Tweening.Ease.Linear;

    public void InitButton(BUIAWTaskChestProgressModule _Progress,int _ChestIndex)
    {
        if (ChestShowImage == null)
        {
            // Falls back to the Image on the same object.
            ChestShowImage = GetComponent<Image>();
        }
        this.CurPrograssManager = _Progress;
        ChestIndex = _ChestIndex;
        SetChestImage();
    }
    

    protected override void OnClick()
    {
        base.OnClick();
        if (Mod_Sound_Open != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_Sound_Open);
        }
        

        if (CurPrograssManager != null)
        {
            // The popup receives the button itself, so it can read ChestIndex.
            CurPrograssManager.Owner.ChestPop.OnClickChest(this);
        }
    }

    public void SetChestImage()
    {
        switch(BBase.MY.MyChestGift[ChestIndex].CurState)
        {
            case GiftState.gsSleep:
                if(SleepSprite != null)
                {
                    ChestShowImage.sprite = SleepSprite;
                }
                // DOKill(false) stops the shake without completing it, so the rotation stays
                // wherever it stopped.
                this.transform.DOKill(false);
                mTweener = null;
                break;
            case GiftState.gsActive:
                //播放宝箱摇晃动画
                ShakeChest();
                
                // The active state keeps the sleep sprite while the shake plays.
                ChestShowImage.sprite = SleepSprite;
                break;
            case GiftState.gsFinished:
                if (FinishSprite != null)
                {
                    ChestShowImage.sprite = FinishSprite;
                }
                this.transform.DOKill(false);
                mTweener = null;
                break;
        }
    }

    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
        //更新宝箱状态
        if (_HParam == 1)
        {
            SetChestImage();
        }
    }

    private void ShakeChest()
    {
        // A stored tween is resumed instead of starting a second chain on the same transform.
        if(mTweener != null)
        {
            mTweener.Play();
            return;
        }
        mTweener = ShakeChestAnim();
    }

    private Tweener ShakeChestAnim()
    {
        // Rotates to 6, -5, 4 and -3 degrees on Z, each over ShakeDuration, then back to 0 after
        // ShakeWaitTime, and starts again. With the defaults 0.5 and 1, one cycle takes
        // 4×0.5+1+0.5=3.5 s. Only the first tween is returned; the loop ends when DOKill on the
        // transform kills whichever tween is running.
        return
            (
                        this.transform.DOLocalRotate(new UnityEngine.Vector3(0, 0, 6), ShakeDuration)
                        .SetEase(ShakeType)
                        .OnComplete(
                             () => 
                        {
                            this.transform.DOLocalRotate(new UnityEngine.Vector3(0, 0, -5), ShakeDuration)
                                .SetEase(ShakeType)
                                .OnComplete(
                                () => 
                                {
                                    this.transform.DOLocalRotate(new UnityEngine.Vector3(0, 0, 4), ShakeDuration)
                                .SetEase(ShakeType)
                                .OnComplete(
                                    () => 
                                        {
                                            this.transform.DOLocalRotate(new UnityEngine.Vector3(0, 0, -3), ShakeDuration)
                                .SetEase(ShakeType)
                                .OnComplete(
                                () =>
                                    {
                                        this.transform.DOLocalRotate(new UnityEngine.Vector3(0, 0, 0), ShakeDuration)
                                .SetEase(ShakeType)
                                .SetDelay(ShakeWaitTime)
                                .OnComplete(
                                () =>
                                    {
                                        ShakeChestAnim();
                                    }
                                );
                                }
                                );
                                        }
                                    );
                                }
                                );
                                }
                        )
                        
            );
    }
}
