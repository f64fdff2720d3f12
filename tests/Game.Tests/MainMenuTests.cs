using Xunit;

// The main menu's screens, its plane showcase and DTRoot's message box.
public class MainMenuTests : GameTest
{
    [Theory]
    [InlineData("MapButton", "Mod_Map", "MapReturnButton", "Mod_Main")]
    [InlineData("StoreButton", "Mod_Store", "ReturnButton", "Mod_Main")]
    [InlineData("HangarButton", "Mod_Hangar", "ReturnBtn", "Mod_Main")]
    [InlineData("AchievementButton", "Mod_Achievement", "ReturnButton", "Mod_Main")]
    [InlineData("RankingButton", "Mod_Ranking", "ReturnButton", "Mod_Main")]
    [InlineData("ModeButton", "Mod_Mode", "ReturnButton", "Mod_Main")]
    [InlineData("VIPButton", "Mod_VIP", "ReturnButton", "Mod_Main")]
    [InlineData("ManualButton", "Mod_Manual", "ReturnBtn", "Mod_Main")]
    [InlineData("TowerButton", "Mod_Unlimited", "ReturnButton", "Mod_Mode")]   // the tower's return opens the modes
    public void EachScreenOpensWithItsTextsAndItsReturnButtonLeavesIt(string open, string window, string back, string then)
    {
        ToMainMenu();
        Run("tap " + open, "wait 2");
        string screen = Screen();
        Assert.Contains(window + "(Clone)", screen);
        Assert.DoesNotContain("Mod_Main(Clone)", screen);
        Assert.Matches("\\n\\s+\\S+ \"[^\"]+\"", screen.Substring(screen.IndexOf(window + "(Clone)")));

        Run("tap " + window + "(Clone)/" + back, "wait 2");
        screen = Screen();
        Assert.Contains(then + "(Clone)", screen);
        Assert.DoesNotContain(window + "(Clone)", screen);
    }

    [Fact]
    public void ShowcaseShowsTheOwnedPlaneAndNextPrevCycleThePlanes()
    {
        Boot();
        Run("wait 2");                  // the save is loaded (BBase.LoadMy runs after 1 s)
        BBase.MY.AddItem(2002, 1, 2);   // a second plane, granted as a reward item grants it
        Run("tap StartButton", "wait 3");
        string s = Screen();
        Assert.Contains("PlaneNameTex \"雷鸟\"", s);
        Assert.Contains("PlaneDescTex \"巴卡姆的初始战机\"", s);
        Assert.Contains("RoleDescTex \"均衡型驾驶员\"", s);

        Run("tap NextPlaneButton", "wait 1");
        Assert.Contains("PlaneNameTex \"猎鹰\"", Screen());
        Run("tap NextPlaneButton", "wait 1");   // past the last plane: back to the first
        Assert.Contains("PlaneNameTex \"雷鸟\"", Screen());
        Run("tap PrevPlaneButton", "wait 1");   // before the first plane: the last
        Assert.Contains("PlaneNameTex \"猎鹰\"", Screen());
    }

    [Fact]
    public void MessageBoxShowsItsTextAndClosesOnConfirm()
    {
        ToMainMenu();
        Run("tap ActivityButton", "wait 1");    // DTMain.OpenDTActivity: DTRoot.ShowMessage("功能尚未开放")
        Assert.Contains("ContentTx \"功能尚未开放\"", Screen());
        Run("tap ConfirmBtn", "wait 1");
        Assert.DoesNotContain("功能尚未开放", Screen());
    }
}
