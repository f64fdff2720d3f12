using UnityEngine;
using Player;
using Xunit;

// The guides (BEventCenter, BEventBehaviorManager, BUIGUIManager): the first login's (event 1) in the main scene and
// the map levels' (events 2-8) in the combat scene; and the fight manual (BUIManualWindow, BFightManualCenter).
public class GuideTests : GameTest
{
    [Fact]
    public void FirstLoginGuideWalksItsStepsAndOnceFinishedDoesNotRunAgain()
    {
        ToMainMenu();
        Assert.Contains("Text \"欢迎来到基地，指挥官！\"", Screen());      // step 0's dialogue
        Run("tap GuideManager", "wait 1");                               // a press moves it on: the bubble on the map button
        string s = Screen();
        Assert.Contains("GuideFramRightUp(Clone)", s);
        Assert.Contains("Text \"点击这里进入关卡地图\"", s);

        Run("tap MapButton(Clone)", "wait 2");                           // the map opens: step 1 on level 1
        Assert.Contains("Text \"选择第一关开始战斗\"", Screen());
        Run("tap GuideManager", "wait 1");
        Assert.Contains("Text \"点击第一关\"", Screen());
        Run("tap Level1(Clone)", "wait 2");
        s = Screen();
        Assert.DoesNotContain("GuideManager", s);
        Assert.Contains("LevelNameTx \"第 1 关\"", s);                  // the copy's click is the level button's click
        Assert.Contains(1, BSaving.PlayerInfo.FromStr(PlayerPrefs.GetString(BBase.SAVING.Key)).EventDatas);

        ToMainMenu();
        Assert.DoesNotContain("GuideManager", Screen());
    }

    [Fact]
    public void ALevelsCombatGuideShowsOnItsSettlementOnlyUntilFinishedAndTheNextLevelShowsTheNext()
    {
        ToMainMenu();
        Run("tap MapButton", "wait 2");
        string s = PlayToSettlement(1);                                  // level 1 activates event 2
        Assert.Contains("Text \"按住屏幕拖动战机移动\"", s);
        Run("tap GuideManager", "wait 1");                               // a press moves it on: the bubble on Continue
        Assert.Contains("Text \"点击继续\"", Screen());
        Run("tap ContinueButton(Clone)", "wait 3");                      // the copy's click is Continue's click
        Assert.Contains(2, Saved().EventDatas);
        Assert.Contains("Level2 [button]", Screen());

        Assert.DoesNotContain("GuideManager", PlayToSettlement(1));     // finished: not again
        Run("tap ContinueButton", "wait 3");
        Assert.Contains("Text \"能量满时进入爆发状态\"", PlayToSettlement(2));
    }

    /// <summary>On the map: the level, Fight, GO; the plane flies and wins; the settlement's button shows.</summary>
    string PlayToSettlement(int level)
    {
        Run("tap Level" + level, "tap FightButton", "wait 4", "tap GOButton");
        WaitFor("ContinueButton [button]");
        return Run("wait 1", "screen");
    }

    [Fact]
    public void ManualPagesTurnWithinTheManualAndALinkOpensItsManualAndPage()
    {
        ToMainMenu();
        Run("tap ManualButton", "wait 1");
        string s = Screen();
        Assert.Contains("FightManualTitleTex \"战斗说明\"", s);
        Assert.Contains("FightManualTex \"拖动屏幕控制战机移动，战机会自动射击。评星规则见星级说明，三星奖励见三星奖励。\"", s);
        Assert.Contains("PageInfoTex \"1 / 3\"", s);
        Assert.Contains("Page0", s);

        Run("tap ScrollLeftBtn");                                        // no page before the first
        Assert.Contains("PageInfoTex \"1 / 3\"", Screen());
        Run("tap ScrollRightBtn", "tap ScrollRightBtn", "tap ScrollRightBtn");
        s = Screen();
        Assert.Contains("PageInfoTex \"3 / 3\"", s);                     // no page after the last
        Assert.Contains("Page2", s);
        Run("tap ScrollLeftBtn", "tap ScrollLeftBtn");

        s = Run("tap 三星奖励", "wait 0.1", "screen");                    // a touch on a link's words
        Assert.Contains("FightManualTitleTex \"星级说明\"", s);
        Assert.Contains("FightManualTex \"三星通关可以领取成就奖励。\"", s);
        Assert.Contains("PageInfoTex \"2 / 2\"", s);

        Run("tap ReturnBtn");                                            // from another manual: back to manual 1
        Assert.Contains("PageInfoTex \"1 / 3\"", Screen());
        Assert.Contains("FightManualTex \"击杀全部敌人、击落宝藏敌机、无伤通关各得一颗星。\"", Run("tap 星级说明", "wait 0.1", "screen"));
        Run("tap ReturnBtn", "tap ReturnBtn", "wait 1");
        Assert.Contains("MapButton", Screen());
    }
}
