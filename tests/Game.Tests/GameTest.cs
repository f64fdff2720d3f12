using System;
using Player;
using UnityEngine;
using Xunit;

// Base of the job tests: boots the game the way player/ does, in its own data folder, and drives it with the
// player's typed commands.
public abstract class GameTest : WorldTest
{
    /// <summary>Starts (or restarts, keeping the data folder) the game at the title screen.</summary>
    protected void Boot() { GamePlayer.Boot(); }

    /// <summary>Runs the commands in order; a tap that finds nothing on screen fails the test.</summary>
    protected string Run(params string[] commands)
    {
        string last = "";
        foreach (string c in commands)
        {
            last = GamePlayer.Execute(c);
            Assert.False(last != null && last.StartsWith("nothing named"), c + ": " + last);
        }
        return last;
    }

    /// <summary>Boots, lets the save load (BBase loads it 1 s after start), taps Start: the main menu is on screen.</summary>
    protected void ToMainMenu()
    {
        Boot();
        Run("wait 2", "tap StartButton", "wait 3");
    }

    protected string Screen() { return Run("screen"); }

    /// <summary>Lets the game run until the screen shows the text (at most a couple of minutes of game time).</summary>
    protected string WaitFor(string text)
    {
        string screen = Screen();
        for (int i = 0; i < 120 && !screen.Contains(text); i++)
        {
            Run("wait 1");
            screen = Screen();
        }
        Assert.Contains(text, screen);
        return screen;
    }

    /// <summary>Writes the first-run save as edited before the game starts, then goes to the main menu.</summary>
    protected void ToMainMenuWith(Action<BSaving.PlayerInfo> edit)
    {
        BSaving.PlayerInfo save = BSaving.PlayerInfo.FromStr(Resources.Load<TextAsset>("_save/DefaultSaving").text);
        edit(save);
        PlayerPrefs.SetString("BSaving", save.ToString());
        PlayerPrefs.Save();
        ToMainMenu();
    }

    /// <summary>The save as the game last wrote it.</summary>
    protected static BSaving.PlayerInfo Saved()
    {
        return BSaving.PlayerInfo.FromStr(PlayerPrefs.GetString(BBase.SAVING.Key));
    }
}
