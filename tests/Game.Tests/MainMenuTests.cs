using Xunit;

// The main menu's plane showcase and DTRoot's message box (issue 6).
public class MainMenuTests : GameTest
{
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
