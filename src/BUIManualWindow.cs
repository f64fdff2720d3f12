/*
 * Runs the fight manual screen: a rich text page with clickable links, left and right page
 * buttons, a page counter and an atlas picture page matched to the current manual and page. The
 * only state is the current manual id (1-based) and page (0-based). Every navigation path changes
 * these and calls ShowManualInfo, which reads titles, text and page counts from
 * BBase.FightManualCenter and swaps the visible atlas page. Awake wires the listeners, OnEnable
 * resets to manual 1 page 0, and Start builds the atlas lookup, so the first ShowManualInfo skips
 * the atlas step.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NL.U3D.UI.WindowFram;
using UnityEngine.UI;

public class BUIManualWindow : DeskTop
{
    public Text FightManualTitleTex;

    public LinkImageText FightManualTex;
    public GameObject AtlasGo;

    public Button ScrollLeftBtn;
    public Button ScrollRightBtn;
    public Text PageInfoTex;
    public Button ReturnBtn;

    [Header("音效")]
    public ICSoundEFF Mod_SE_NormalBt;
    public ICSoundEFF Mod_SE_ReturnBt;


    /// <summary>
    /// The outer index is manual id minus one and the inner index is the page; for example, manual
    /// 2 page 1 is mAtlasPages[1][1]. InitAtlasList fills it once, in the order
    /// GetComponentsInChildren finds the groups.
    /// </summary>
    List<List<BUIManualAtlasPage>> mAtlasPages;

    /// <summary>
    /// Holds a manual id and page pair, defaulting to manual 1 page 0.
    /// </summary>
    public class LinkMsgData
    {
        public LinkMsgData(int _Id = 1, int _Page = 0)
        {
            this.CurManualInfoId = _Id;
            this.CurManualInfoPage = _Page;
        }
        int mCurManualInfoId;
        int mCurManualInfoPage;
        /// <summary>
        /// 当前的手册Id
        /// </summary>
        public int CurManualInfoId
        {
            get
            {
                return mCurManualInfoId;
            }
            set
            {
                mCurManualInfoId = value;
            }
        }

        public int CurManualInfoPage
        {
            get
            {
                return mCurManualInfoPage;
            }
            set
            {
                mCurManualInfoPage = value;
            }
        }
    }

    /// <summary>
    /// Current manual id, starting at 1. Both the atlas lookup and the return button treat 1 as the
    /// first manual.
    /// </summary>
    int mCurManualInfoId;
    /// <summary>
    /// Zero-based page; the counter shows it plus one.
    /// </summary>
    int mCurManualInfoPage;




    /// <summary>
    /// 当前的手册Id
    /// </summary>
    public int CurManualInfoId
    {
        get
        {
            return mCurManualInfoId;
        }
        set
        {
            mCurManualInfoId = value;
        }
    }

    public int CurManualInfoPage
    {
        get
        {
            return mCurManualInfoPage;
        }
        set
        {
            mCurManualInfoPage = value;
        }
    }

    /// <summary>
    /// The atlas page now visible. ShowManualInfo hides it before activating a different one.
    /// </summary>
    BUIManualAtlasPage mCurAtlasPageGo;

    void Awake()
    {
        if (null != this.FightManualTex)
        {
            // Links in the manual text are routed to OnClickLinkText.
            this.FightManualTex.onHrefClick.AddListener(OnClickLinkText);
        }
        if (null != this.ScrollLeftBtn)
        {
            this.ScrollLeftBtn.onClick.AddListener(OnClickLeftBtn);
        }
        if (null != this.ScrollRightBtn)
        {
            this.ScrollRightBtn.onClick.AddListener(OnClickRightBtn);
        }
        if (null != this.ReturnBtn)
        {
            this.ReturnBtn.onClick.AddListener(OnClickReturnBtn);
        }
    }


    void OnEnable()
    {
        // Each time the window is enabled, it starts over at manual 1 page 0, whatever was open
        // before.
        this.CurManualInfoId = 1;
        this.CurManualInfoPage = 0;
        ShowManualInfo();
    }



    // Use this for initialization
    void Start()
    {
        // Runs after the first OnEnable, so CurManualInfoId is 1 and the page is 0 when
        // InitAtlasList shows the first atlas page.
        InitAtlasList();
    }


    protected override IEnumerator<int> Init()
    {
        // Modules are set up before the base coroutine enumerator is returned.
        this.InitAllUIModule();
        return base.Init();
    }

    public override void InitAllUIModule()
    {
        base.InitAllUIModule();

    }

    public override void OnUIModuleCall(BUIBaseModule _Who, string _Msg, int _HParam, int _LParam, params object[] _Data)
    {
        base.OnUIModuleCall(_Who, _Msg, _HParam, _LParam, _Data);
    }

    public void OnClickLeftBtn()
    {
        if (this.Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(this.Mod_SE_NormalBt);
        }
        // Moves only when FightManualCenter confirms the target page exists, so at page 0 the left
        // arrow just plays its sound.
        if (BBase.FightManualCenter.IsContainManualInfoPage(this.CurManualInfoId, this.CurManualInfoPage - 1))
        {
            this.CurManualInfoPage -= 1;
            ShowManualInfo();
        }
    }

    public void OnClickRightBtn()
    {
        if (this.Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(this.Mod_SE_NormalBt);
        }
        // Same guard in the other direction: on the last page, the click changes nothing.
        if (BBase.FightManualCenter.IsContainManualInfoPage(this.CurManualInfoId, this.CurManualInfoPage + 1))
        {
            this.CurManualInfoPage += 1;
            ShowManualInfo();
        }
    }

    void OnClickReturnBtn()
    {
        if (null != this.Mod_SE_ReturnBt)
        {
            ICSoundPlayer.Instance.PlaySound(this.Mod_SE_ReturnBt);
        }
        // On manual 1 the button leaves for the main window. Inside any other manual, it first
        // returns to manual 1 page 0.
        if (this.CurManualInfoId == 1)
        {
            DTRoot.OPEN(EDTWindowType.EDT_MS_Main);
        }
        else
        {
            this.CurManualInfoId = 1;
            this.CurManualInfoPage = 0;
            ShowManualInfo();
        }
    }

    void OnClickLinkText(string _LinkMsg)
    {
        // Link text is "id" or "id,page": "3,2" opens manual 3 page 2, and "5" opens manual 5 page
        // 0. An empty id keeps the current id, an empty page after a comma keeps the current page,
        // and any part after the second is ignored. A non-numeric part makes int.Parse throw
        // FormatException.
        string[] tmpArray = _LinkMsg.Split(',');
        if (tmpArray.Length <= 0)
        {
            return;
        }
        if (tmpArray.Length <= 1)
        {
            if (!string.IsNullOrEmpty(tmpArray[0]))
            {
                this.CurManualInfoId = int.Parse(tmpArray[0]);
            }
            this.CurManualInfoPage = 0;

        }
        else
        {
            if (!string.IsNullOrEmpty(tmpArray[0]))
            {
                this.CurManualInfoId = int.Parse(tmpArray[0]);
            }
            if (!string.IsNullOrEmpty(tmpArray[1]))
            {
                this.CurManualInfoPage = int.Parse(tmpArray[1]);
            }
        }
        ShowManualInfo();
    }

    void ShowManualInfo()
    {
        // The arrows are hidden only for a manual with exactly one page. Otherwise both show, and
        // the click guards stop movement at the ends.
        if (BBase.FightManualCenter.GetManualInfoPage(this.CurManualInfoId) == 1)
        {
            if (null != this.ScrollLeftBtn)
            {
                this.ScrollLeftBtn.gameObject.SetActive(false);
            }
            if (null != this.ScrollRightBtn)
            {
                this.ScrollRightBtn.gameObject.SetActive(false);
            }
        }
        else
        {
            if (null != this.ScrollLeftBtn)
            {
                this.ScrollLeftBtn.gameObject.SetActive(true);
            }
            if (null != this.ScrollRightBtn)
            {
                this.ScrollRightBtn.gameObject.SetActive(true);
            }
        }

        if (null != this.PageInfoTex)
        {
            // Page 0 of a 3-page manual reads "1 / 3".
            this.PageInfoTex.text = (this.CurManualInfoPage + 1).ToString() + " / " + BBase.FightManualCenter.GetManualInfoPage(this.CurManualInfoId).ToString();
        }

        if (null != this.FightManualTitleTex)
        {
            this.FightManualTitleTex.text = BBase.FightManualCenter.GetManualTitle(this.CurManualInfoId, this.CurManualInfoPage);
        }

        if (null != this.FightManualTex)
        {
            this.FightManualTex.text = BBase.FightManualCenter.GetManualInfo(this.CurManualInfoId, CurManualInfoPage);
        }
        // Every index is range-checked, so a manual or page with no atlas entry leaves the current
        // atlas page on screen.
        if (null != this.mAtlasPages
            && 0 <= this.CurManualInfoId - 1
            && this.CurManualInfoId - 1 < this.mAtlasPages.Count
            && null != this.mAtlasPages[this.CurManualInfoId - 1]
            && 0 <= this.CurManualInfoPage
            && this.CurManualInfoPage < this.mAtlasPages[this.CurManualInfoId - 1].Count
            && null != this.mAtlasPages[this.CurManualInfoId - 1][this.CurManualInfoPage])
        {
            // Nothing changes when the target is already shown. Otherwise the old page is hidden
            // before the new one is activated.
            if (mCurAtlasPageGo != this.mAtlasPages[this.CurManualInfoId - 1][this.CurManualInfoPage])
            {
                if (this.mCurAtlasPageGo.gameObject.activeInHierarchy)
                {
                    this.mCurAtlasPageGo.gameObject.SetActive(false);
                }
                mCurAtlasPageGo = this.mAtlasPages[this.CurManualInfoId - 1][this.CurManualInfoPage];
                if (!this.mCurAtlasPageGo.gameObject.activeInHierarchy)
                {
                    this.mCurAtlasPageGo.gameObject.SetActive(true);
                }
            }
        }
    }

    void InitAtlasList()
    {
        if (null != this.AtlasGo)
        {
            if (null == this.mAtlasPages)
            {
                this.mAtlasPages = new System.Collections.Generic.List<System.Collections.Generic.List<BUIManualAtlasPage>>();
            }
            // GetComponentsInChildren skips inactive objects by default, so only groups and pages
            // active at this point are collected.
            BUIManualAtlasInfo[] tmpAtlasInfoArray = this.AtlasGo.GetComponentsInChildren<BUIManualAtlasInfo>();
            if (null != tmpAtlasInfoArray)
            {
                foreach (var item in tmpAtlasInfoArray)
                {
                    BUIManualAtlasPage[] tmpAtlaPagesArray = item.GetComponentsInChildren<BUIManualAtlasPage>();
                    if (null != tmpAtlaPagesArray)
                    {
                        System.Collections.Generic.List<BUIManualAtlasPage> tmpPageList = new System.Collections.Generic.List<BUIManualAtlasPage>();

                        foreach (var atlasItem in tmpAtlaPagesArray)
                        {
                            if (atlasItem.gameObject.activeInHierarchy)
                            {
                                // Pages are hidden as they are collected, so afterwards only the
                                // current one is visible.
                                atlasItem.gameObject.SetActive(false);
                            }
                            tmpPageList.Add(atlasItem);
                        }

                        this.mAtlasPages.Add(tmpPageList);
                    }
                }
            }
            // Shows the page for the current id and page, which is [0][0] right after OnEnable's
            // reset.
            this.mCurAtlasPageGo = this.mAtlasPages[this.CurManualInfoId - 1][this.CurManualInfoPage];
            if (!this.mCurAtlasPageGo.gameObject.activeInHierarchy)
            {
                this.mCurAtlasPageGo.gameObject.SetActive(true);
            }
        }
    }
}
