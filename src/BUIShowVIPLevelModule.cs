/*
 * Shows progress toward the next VIP level using data from BBase.MY. CallUIModuleDo is the entry
 * point: it calls UpVIPModuleData, which fills the level, experience and remaining-amount texts
 * and then calls UpProcessData to redraw two rows of progress images. The pay button plays an
 * optional click sound and opens the diamond store window.
 */
using UnityEngine;
using System.Collections.Generic;
using NL.U3D.UI.WindowFram;
using UnityEngine.UI;

public class BUIShowVIPLevelModule : BUIBaseModule
{
    public List<BUIComFillImage> ProcessFillImageList;
    public List<Image> ProcessImageList;
    public Text ProcessText;
    public Text ShortValueText;
    public Image CostIcon;
    public Text LevelText;
    public Image VIPHeadIcon;
    public Button PayBtn;

    public ICSoundEFF Mod_EF_Normal;                                         //音效在此处添加：

    protected override void Awake()
    {
        base.Awake();
    }
    public override void InitBaseMoudle(WindowBehaviour _ParentWindow, object[] _Data = null)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);
    }
    public override void CallUIModuleDo(string _Msg, int _HParam = 0, int _LParam = 0, object[] _Data = null)
    {
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
        // Only the high parameter picks the action. Codes 1 and 301 run the same refresh, and any
        // other code only reaches the base handler.
        if (_HParam == 1)
        {
            UpVIPModuleData();
        }

        if (_HParam == 301)
        {            
            UpVIPModuleData();
        }
    }

    public void UpVIPModuleData()
    {
        
        // With no player data nothing is touched, so the labels keep what they showed before.
        if(BBase.MY != null)
        {
            if (LevelText != null)
            {
                LevelText.text = "升级到VIP" + (BBase.MY.MyVipLevel + 1).ToString();
            }
            int curExp = BBase.MY.MyCurVipExp;
            int needExp = BBase.MY.CurVIPNeedExp();

            if (ProcessText != null)
            {
                ProcessText.text = curExp.ToString() + "/" + needExp.ToString();
            }
            if (ShortValueText != null)
            {
                // Remaining experience is needed minus current: 120 needed and 80 held shows X40.
                // The value is not clamped at zero.
                ShortValueText.text = "X" + (needExp - curExp).ToString();
            }
            UpProcessData();
        }
        
        
    }

    public void OnClickPay()
    {
        if(Mod_EF_Normal!=null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_EF_Normal);
        }

        DTRoot.OPEN(EDTWindowType.EDT_MS_DiamStore);
    }

    //Vip进度条 刷新
    void UpProcessData()
    {
        int curVipLevel = BBase.MY.MyVipLevel;
        int maxVipLevel = curVipLevel - 1;
        float curProcess = BBase.MY.CurVipUpLevelPrograss();


        if (ProcessFillImageList != null)
        {
            for (int i = 0; i < ProcessFillImageList.Count; i++)
            {
                // There is one fill bar per VIP level index. Indices below the current level are
                // full, the current index shows the partial progress, and later ones are empty; at
                // level 2 the fills read 1, 1, progress, 0, and so on.
                if (i < curVipLevel)
                {
                    ProcessFillImageList[i].SetFillAmount(1f);
                }
                else if (i == curVipLevel)
                {
                    ProcessFillImageList[i].SetFillAmount(curProcess);
                }
                else if (i > curVipLevel)
                {
                    ProcessFillImageList[i].SetFillAmount(0);
                }
            }
               
        }

        if (ProcessImageList != null )
        {
            for (int i = 0; i < ProcessImageList.Count; i++)
            {
                // maxVipLevel holds the current level minus one. At level 2 images 0 and 1 are
                // shown, and at level 0 every image is hidden.
                if (i <= maxVipLevel)
                {
                    ProcessImageList[i].gameObject.SetActive(true);
                }
                else
                {
                    ProcessImageList[i].gameObject.SetActive(false);
                }
            }
        }
       
    }
}
