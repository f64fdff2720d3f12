/*
 * Button under a chest popup that either claims the selected chest or just returns. Awake fills a
 * missing image, button or text from the same GameObject. UpInfo labels the button as claim when
 * the selected chest's state is gsActive and as return otherwise. OnClick grants and marks the
 * chest only in the active state, and always calls Owner.OnInit afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIChestItemBtn : MonoBehaviour
{
    public BUIChestItemPoP m_Owner;
    public Image m_ImageBG;
    public Button m_Button;
    public Text m_Text;
    #region 属性
    public BUIChestItemPoP Owner
    {
        get
        {
            return m_Owner;
        }
        set
        {
            m_Owner = value;
        }
    }

    public Image BtnImageBG
    {
        get { return m_ImageBG; }
        set { m_ImageBG = value; }
    }

    public Button BtnButton
    {
        get { return m_Button; }
        set { m_Button = value; }
    }

    public Text BtnText
    {
        get { return m_Text; }
        set { m_Text = value; }
    }

    #endregion

    void Awake()
    {
        if (BtnImageBG == null)
        {
            BtnImageBG = GetComponent<Image>();
        }

        if (BtnButton == null)
        {
            BtnButton = GetComponent<Button>();
        }

        if (BtnText == null)
        {
            BtnText = GetComponent<Text>();
        }
    }


    void Start()
    {

    }

    void Update()
    {

    }

    public void OnClick()
    {
        //领取礼物
        if (Owner.Who.CurPrograssManager.ChestMsgList[Owner.Who.ChestIndex].CurState == BTaskData.GiftState.gsActive && Owner != null)
        {
            // Each gift entry is added to the inventory with its ID, its count and argument 2.
            foreach (var temp in BBase.GiftCenter.GiftDic[Owner.Who.CurPrograssManager.ChestMsgList[Owner.Who.ChestIndex].GiftID])
            {
                BBase.MY.AddItem(temp.ID, temp.Count, 2);
            }

            //状态进行修改
            Owner.Who.CurPrograssManager.ChestMsgList[Owner.Who.ChestIndex].CurState = BTaskData.GiftState.gsFinished;
            //宝箱进行修改
            Owner.Who.CurPrograssManager.GetGiftButtons[Owner.Who.ChestIndex].SetChestImage();
        }
        //返回按钮
        Owner.OnInit();
    }

    public void UpInfo()
    {
        if (Owner.Who.CurPrograssManager.ChestMsgList[Owner.Who.ChestIndex].CurState == BTaskData.GiftState.gsActive)
        {
            // Any state other than gsActive, including already finished, shows the return label.
            BtnText.text = "领 取";
        }
        else
        {
            BtnText.text = "返 回";
        }
    }
}
