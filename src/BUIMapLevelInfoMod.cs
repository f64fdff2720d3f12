/*
 * Shows the detail panel for one map level: its name, pass state, combat point, three evaluation
 * marks, today's remaining plays, a count of item 106 and two rows of reward items. Messages
 * arrive through CallUIModuleDo or OnComponentCall, with a message type in _HParam and a level id
 * in _LParam. Both routes lead to ShowLevelInfo. That method stores the id in mlevelId, which
 * ShowLevelReward and ShowLevelInfoUpdate later read to fetch the same level's data again. Reward
 * rows are rebuilt on every show: the previous item clones are destroyed and new ones are
 * instantiated from the prefabs.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class BUIMapLevelInfoMod : BUIBaseModule
{
    /// <summary>
    /// Player record for the shown level, as returned by GetMyLevelInfo; when it is null,
    /// ShowLevelInfo takes its not-yet-reached branch.
    /// </summary>
    public BMyLevelInfo MyLevelInfo;

    public Text levelNameTx;
    public Text combatPointTx;
    public Text LevelStateTx;
    /// <summary>
    /// stamps and descs are expected to hold three entries each, one per evaluation mark, because
    /// ShowLevelEvaluation indexes 0 to 2 without any checks.
    /// </summary>
    public Image[] stamps;
    public Text[] descs;
    public Text FightCountTex;
    public Text MopupCountTex;
    public RectTransform RewardContent;
    public RectTransform AchieveContent;
    /// <summary>
    /// clr_Lock and clr_Unlock tint the evaluation marks and their labels; clr_Finish and
    /// clr_Unfinish tint the pass-state text.
    /// </summary>
    public Color32 clr_Lock;
    public Color32 clr_Unlock;
    public Color32 clr_Finish;
    public Color32 clr_Unfinish;
    /// <summary>
    /// Cloned once per dropped item into RewardContent; the achievement prefab below fills
    /// AchieveContent the same way.
    /// </summary>
    public BUIMapRewardItem Mod_RewardItemPrefab;
    public BUIMapRewardItem Mod_AchieveItemPrefab;
    public Button MopupBtn;

    [Header("音效：")]
    public ICSoundEFF Mod_SE_Normal;
    public ICSoundEFF Mod_SE_Return;

    /// <summary>
    /// Clones currently under RewardContent and AchieveContent, kept so the next ShowLevelReward
    /// can destroy them before adding new ones.
    /// </summary>
    List<BUIMapRewardItem> mRewardItemList;
    List<BUIMapRewardItem> mAchieveItemList;
    /// <summary>
    /// Id of the level last passed to ShowLevelInfo; it stays 0 until then, and a negative id does
    /// not change it.
    /// </summary>
    int mlevelId = 0;

    protected override void Awake()
    {
        base.Awake();
    }
    void Start()
    {
        // ShowLevelReward also creates these lists when they are null, so a show that runs before
        // Start still works.
        if (mRewardItemList == null)
        {
            mRewardItemList = new List<BUIMapRewardItem>();
        }
        if (mAchieveItemList == null)
        {
            mAchieveItemList = new List<BUIMapRewardItem>();
        }
    }

    public override void InitBaseMoudle(NL.U3D.UI.WindowFram.WindowBehaviour _ParentWindow, object[] _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);
    }

    public override void CallUIModuleDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
        // Module messages and component callbacks share one handler, so a child component can
        // drive the panel the same way the window does.
        DealWithMsg(_Msg, _HParam, _LParam, _Data);
    }

    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
        DealWithMsg(_Msg, _HParam, _LParam, _Data);
    }

    void DealWithMsg(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        // _HParam carries the message type and _LParam the level id; any other message type is
        // ignored.
        switch ((UIMapData.MapMsgType)_HParam)
        {
            case UIMapData.MapMsgType.mmtRefreshLevelInfoMod:
                {
                    ShowLevelInfo(_LParam);
                }
                break;
            case UIMapData.MapMsgType.mmtClickLevelBtn:
                {
                    // A level-button click opens the panel before filling it, while a refresh
                    // message only refills the content.
                    OpenUIModule();
                    ShowLevelInfo(_LParam);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 展示当前ID
    /// </summary>
    public void ShowLevelInfo(int _levelId)
    {
        // A negative id is rejected before mlevelId is touched, so the panel keeps showing the
        // previous level.
        if (_levelId < 0)
        {
            return;
        }

        // This must be set before ShowLevelReward runs, because that method looks the level up
        // through mlevelId rather than through a parameter.
        mlevelId = _levelId;

        MyLevelInfo = BBase.MY.MyMap.GetMyLevelInfo(_levelId);

        if (LevelStateTx != null)
        {
            // Pass state comes from IsCompleteMyLevel, independently of whether MyLevelInfo
            // exists, so even a level with no record gets a state line.
            if (BBase.MY.MyMap.IsCompleteMyLevel(_levelId))
            {
                LevelStateTx.color = clr_Finish;
                LevelStateTx.text = string.Format("已通关");
            }
            else
            {
                LevelStateTx.color = clr_Unfinish;
                LevelStateTx.text = string.Format("未通关");
            }
        }

        if (MyLevelInfo != null)
        {
            if (levelNameTx != null)
            {
                // Ids above 20000 are the secret levels that BUIMapStarLevelBtManager numbers from
                // 20001; they show a fixed name instead of their number.
                if (_levelId > 20000)
                {
                    levelNameTx.text = "秘密关";
                }
                else
                {
                    levelNameTx.text = string.Format("第 {0} 关", _levelId.ToString());
                }
            }
            
            // Static level data. When it is null, the combat point text is left unchanged and the
            // VIP-based play count below is skipped.
            BMLevel _info = BBase.MAP.GetLevelInfoById(_levelId);

            if (_info != null)
            {
                ShowLevelCombatPoint(_info.combatpoint);
            }

            // The three evaluation marks follow the record's full-kill, treasure-enemy and perfect
            // flags, in that order.
            ShowLevelEvaluation(MyLevelInfo.AllKillEnemy, MyLevelInfo.TreasureEnemy, MyLevelInfo.Perfect);
            ShowLevelReward();

            CustomLevelPlayCountInfo _playInfo = BBase.MY.MyMap.GetPlayCountInfo(mlevelId);
            if (_playInfo != null && _info!=null)
            {
                if (FightCountTex != null)
                {
                    // The daily limit depends on VIP level. For example, a limit of 10 with
                    // CurrentCount 3 shows "今日剩余 7 / 10".
                    int tmpMaxCount = _info.GetMaxCountByVipLevel(BBase.MY.MyVipLevel);
                    FightCountTex.text = string.Format("今日剩余 {0} / {1}", tmpMaxCount - _playInfo.CurrentCount, tmpMaxCount);

                }
            }
            else if (FightCountTex != null)
            {
                // Without play data or level data, a fixed 0 / 10 is shown.
                FightCountTex.text = string.Format("今日剩余 {0} / {1}", 0, 10);
            }

            if (MopupCountTex != null)
            {
                // Shows how many of item 106 the bag currently holds.
                MopupCountTex.text = string.Format("当前扫荡券 : {0}", BBase.MY.MyBag.GetItemCount(106));
            }
        }
        else
        {
            // With no player record, the panel shows the level as not reached: zero combat point,
            // all marks off, and only the cleared reward rows.
            if (levelNameTx != null)
            {
                if (_levelId > 20000)
                {
                    levelNameTx.text = "秘密关";
                }
                else
                {
                    levelNameTx.text = string.Format("未解锁的章节");
                }
            }

            ShowLevelCombatPoint(0);
            ShowLevelEvaluation(false, false, false);
            ShowLevelReward();
            CustomLevelPlayCountInfo _playInfo = BBase.MY.MyMap.GetPlayCountInfo(mlevelId);
            if (_playInfo != null)
            {
                if (FightCountTex != null)
                {
                    // In this branch the limit comes from the play info's own MaxCount instead of
                    // the VIP-based value used above.
                    FightCountTex.text = string.Format("今日剩余 {0} / {1}", _playInfo.MaxCount - _playInfo.CurrentCount, _playInfo.MaxCount);

                }
            }
            else if (FightCountTex != null)
            {
                FightCountTex.text = string.Format("今日剩余 {0} / {1}", 0, 10);
            }

            if (MopupCountTex != null)
            {
                MopupCountTex.text = string.Format("{0}", "不可扫荡");
            }
        }
    }
    /// <summary>
    /// Reloads MyLevelInfo and refreshes only the play count and the item 106 count for mlevelId,
    /// without rebuilding rewards or marks; if there is no play info, the count text is left as it
    /// was.
    /// </summary>
    public void ShowLevelInfoUpdate()
    {
        CustomLevelPlayCountInfo _playInfo = BBase.MY.MyMap.GetPlayCountInfo(mlevelId);
        MyLevelInfo = BBase.MY.MyMap.GetMyLevelInfo(mlevelId);
        if (_playInfo != null)
        {
            if (FightCountTex != null)
            {
                FightCountTex.text = string.Format("今日剩余 {0} / {1}", _playInfo.MaxCount - _playInfo.CurrentCount, _playInfo.MaxCount);

            }
        }

        if (MopupCountTex != null)
        {
            MopupCountTex.text = string.Format("{0}", BBase.MY.MyBag.GetItemCount(106));
        }
    }

    /// <summary>
    /// 展示当前战斗力
    /// </summary>
    /// <param name="_score"></param>
    public void ShowLevelCombatPoint(int _score)
    {
        // A negative score leaves the text unchanged.
        if (_score < 0)
        {
            return;
        }

        if (combatPointTx != null)
        {
            string str_score = string.Empty;
            string _str = _score.ToString();
            int _length = _str.Length;
            // Inserts a space before each digit whose remaining-digit count is a multiple of
            // three, which groups from the right. For example, 1234567 has 7 digits and gets
            // spaces before the 2nd digit (6 left) and the 5th digit (3 left), giving "1 234 567".
            for (int i = 0; i < _str.Length; i++)
            {
                if (_length % 3 == 0)
                {
                    str_score += " ";
                }
                str_score += _str[i];
                _length--;
            }

            combatPointTx.text = str_score;
        }

    }

    /// <summary>
    /// 记载当前回合奖励道具
    /// </summary>
    public void ShowLevelReward()
    {
        // Both lookups use mlevelId, so the rewards shown belong to the level last set by
        // ShowLevelInfo.
        BMLevel _info = BBase.MAP.GetLevelInfoById(mlevelId);
        BMyLevelInfo _levelInfo = BBase.MY.MyMap.GetMyLevelInfo(mlevelId);

        //清除指定list
        if (mRewardItemList == null)
        {
            mRewardItemList = new List<BUIMapRewardItem>();
        }
        else
        {
            // Old clones are destroyed and the list is cleared on every call, so repeated shows do
            // not stack items.
            foreach (BUIMapRewardItem _item in mRewardItemList)
            {
                GameObject.Destroy(_item.gameObject);
            }

            mRewardItemList.Clear();
        }

        if (mAchieveItemList == null)
        {
            mAchieveItemList = new List<BUIMapRewardItem>();
        }
        else
        {
            foreach (BUIMapRewardItem _item in mAchieveItemList)
            {
                GameObject.Destroy(_item.gameObject);
            }

            mAchieveItemList.Clear();
        }

        if (_levelInfo != null)
        {
            // A finished level lists its drop string; any other state lists oncedrop instead. Both
            // strings are split on ';' into item entries.
            if (_levelInfo.LevelState == EMyLevelState.lsFinish)
            {
                if (_info != null)
                {
                    if (Mod_RewardItemPrefab != null)
                    {
                        BDItemGroup _itemGroup = BDItemGroup.CreateFromStr(_info.drop, ';');

                        foreach (BDItemData _item in _itemGroup.AsArry)
                        {
                            BUIMapRewardItem _itemMod = GameObject.Instantiate<BUIMapRewardItem>(Mod_RewardItemPrefab);

                            if (_itemMod != null)
                            {
                                // The icon arrives through a callback that may run after the item
                                // is set up. The null checks skip the assignment if no sprite came
                                // back or if the clone has since been destroyed, using Unity's
                                // null comparison.
                                BResourcesManager.GetCloneRes("Icon", _item.Info.res, (_res) =>
                                {
                                    Sprite _tmp_icon = _res.GetRes<Sprite>();
                                    if(_tmp_icon != null && _itemMod != null)
                                    {
                                        _itemMod.ItemIconImg.sprite = _tmp_icon;
                                    }
                                });
                                _itemMod.gameObject.SetActive(true);
                                _itemMod.InitItem(_item.ID, _item.Count);
                                // The parent is set after instantiation, so local rotation,
                                // position and scale are reset to keep the clone aligned to the
                                // content transform.
                                _itemMod.transform.SetParent(RewardContent);
                                _itemMod.transform.localRotation = Quaternion.identity;
                                _itemMod.transform.localPosition = Vector3.zero;
                                _itemMod.transform.localScale = Vector3.one;
                                mRewardItemList.Add(_itemMod);
                            }
                        }
                    }
                }
            }
            else
            {
                if (_info != null)
                {
                    if (Mod_RewardItemPrefab != null)
                    {
                        BDItemGroup _itemGroup = BDItemGroup.CreateFromStr(_info.oncedrop, ';');

                        foreach (BDItemData _item in _itemGroup.AsArry)
                        {
                            BUIMapRewardItem _itemMod = GameObject.Instantiate<BUIMapRewardItem>(Mod_RewardItemPrefab);

                            if (_itemMod != null)
                            {
                                BResourcesManager.GetCloneRes("Icon", _item.Info.res, (_res) =>
                                {
                                    Sprite _tmp_icon = _res.GetRes<Sprite>();
                                    if (_tmp_icon != null && _itemMod != null)
                                    {
                                        _itemMod.ItemIconImg.sprite = _tmp_icon;
                                    }
                                });
                                _itemMod.gameObject.SetActive(true);
                                _itemMod.InitItem(_item.ID, _item.Count);
                                _itemMod.transform.SetParent(RewardContent);
                                _itemMod.transform.localRotation = Quaternion.identity;
                                _itemMod.transform.localPosition = Vector3.zero;
                                _itemMod.transform.localScale = Vector3.one;
                                mRewardItemList.Add(_itemMod);
                            }
                        }
                    }
                }
            }

            // Achievement items are listed regardless of level state, but only when a player
            // record exists.
            if (_info != null)
            {
                if (Mod_AchieveItemPrefab != null)
                {
                    BDItemGroup _itemGroup = BDItemGroup.CreateFromStr(_info.achievementdrop, ';');

                    foreach (BDItemData _item in _itemGroup.AsArry)
                    {
                        BUIMapRewardItem _itemMod = GameObject.Instantiate<BUIMapRewardItem>(Mod_AchieveItemPrefab);

                        if (_itemMod != null)
                        {
                            BResourcesManager.GetCloneRes("Icon", _item.Info.res, (_res) =>
                            {
                                Sprite _tmp_icon = _res.GetRes<Sprite>();
                                if (_tmp_icon != null && _itemMod != null)
                                {
                                    _itemMod.ItemIconImg.sprite = _tmp_icon;
                                }
                            });
                            _itemMod.gameObject.SetActive(true);
                            _itemMod.InitItem(_item.ID, _item.Count);
                            _itemMod.transform.SetParent(AchieveContent);
                            _itemMod.transform.localRotation = Quaternion.identity;
                            _itemMod.transform.localPosition = Vector3.zero;
                            _itemMod.transform.localScale = Vector3.one;
                            mAchieveItemList.Add(_itemMod);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 评分
    /// </summary>
    /// <param name="_stamp1"></param>
    /// <param name="_stamp2"></param>
    /// <param name="_stamp3"></param>
    public void ShowLevelEvaluation(bool _stamp1 = false, bool _stamp2 = false, bool _stamp3 = false)
    {
        // Each mark keeps the same label in both states; only the colours change. An earned mark
        // gets a white stamp and clr_Unlock text, and an unearned one gets clr_Lock for both.
        if (_stamp1)
        {
            stamps[0].color = Color.white;
            descs[0].color = clr_Unlock;
            descs[0].text = string.Format("杀敌");
        }
        else
        {
            stamps[0].color = clr_Lock;
            descs[0].color = clr_Lock;
            descs[0].text = string.Format("杀敌");
        }

        if (_stamp2)
        {
            stamps[1].color = Color.white;
            descs[1].color = clr_Unlock;
            descs[1].text = string.Format("获得秘宝");
        }
        else
        {
            stamps[1].color = clr_Lock;
            descs[1].color = clr_Lock;
            descs[1].text = string.Format("获得秘宝");
        }

        if (_stamp3)
        {
            stamps[2].color = Color.white;
            descs[2].color = clr_Unlock;

            descs[2].text = string.Format("半血过关");
        }
        else
        {
            stamps[2].color = clr_Lock;
            descs[2].color = clr_Lock;
            descs[2].text = string.Format("半血过关");
        }
    }

    /// <summary>
    /// 扫荡说明
    /// </summary>
    public void OnClickPopupMopupTip()
    {
    }
    /// <summary>
    /// 扫荡
    /// </summary>
    public void OnClickMopup()
    {
        if (BBase.MY.MyBag.UseItem(106, 1))
        {
        }
    }


    /// <summary>
    /// 关闭详情界面
    /// </summary>
    public void OnClickClose()
    {
        // The return sound is optional; the panel closes either way.
        if (Mod_SE_Return != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Return);
        }
        CloseUIModule();
    }

    public override void CloseUIModule()
    {
        base.CloseUIModule();
    }

    public override void OpenUIModule()
    {
        base.OpenUIModule();
    }

    /// <summary>
    /// 带动画关闭详情界面
    /// </summary>
    public void CloseModuleWithAnimation()
    {
        // Shrinks to zero over 0.3 s at constant speed and closes only when the tween completes,
        // so the module stays open for the whole animation.
        transform.DOScale(0f, 0.3f).SetEase(Ease.Linear).OnComplete(() =>
        {
            CloseUIModule();
        });
    }

    /// <summary>
    /// 带动画展示详情界面
    /// </summary>
    public void OpenModuleWithAnimation()
    {
        // The module is opened when the tween starts, so the panel is visible while it grows to
        // full scale over 0.3 s with an OutBack overshoot.
        transform.DOScale(1f, 0.3f).SetEase(Ease.OutBack).OnStart(()=>
        {
            OpenUIModule();
        });
    }
}
