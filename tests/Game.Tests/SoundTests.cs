using System.Linq;
using Player;
using UnityEngine;
using Xunit;

// Music (ICMusicPlayer) and sound effects (ICSoundPlayer) under the persistent ICSpeaker, from the title screen.
public class SoundTests : GameTest
{
    /// <summary>The track ICMusicPlayer is playing: its copy of the scene's music source.</summary>
    static AudioSource Music()
    {
        return ICMusicPlayer.Instance.GetComponentsInChildren<AudioSource>().Single(a => a.isPlaying);
    }

    /// <summary>The clips of the sound effects ICSoundPlayer holds: each a copy of the effect, under it for the effect's length.</summary>
    static string[] Effects()
    {
        return ICSoundPlayer.Instance.GetComponentsInChildren<AudioSource>().Where(a => a.gameObject != ICSoundPlayer.Instance.gameObject)
            .Select(a => a.clip.name).ToArray();
    }

    [Fact]
    public void EachScenePlaysItsMusicButtonsPlayTheirSoundAndTheVolumeSettingIsKept()
    {
        Boot();
        Run("wait 2");
        Assert.Equal("Music_Title", Music().clip.name);
        Run("tap StartButton");
        Assert.Contains("SE_NormalBt", Effects());
        Run("wait 3");
        Assert.Equal("Music_MainMenu", Music().clip.name);
        Assert.Empty(Effects());                                        // a sound lives for its length, then goes

        Run("tap MapButton");
        Assert.Contains("SE_NormalBt", Effects());
        Run("wait 2");
        Assert.Equal("Music_WorldMap", Music().clip.name);
        Run("tap Level1", "tap FightButton", "wait 5");
        Assert.Equal("Music_BuyItem", Music().clip.name);

        ICMusicPlayer.Volumn = 0.4f;                                    // what a volume control sets
        Run("wait 1");
        Assert.Equal(0.4f, Music().volume, 3);
        Run("quit");
        Boot();
        Run("wait 2");
        Assert.Equal(0.4f, ICMusicPlayer.Volumn, 3);
        Assert.Equal(0.4f, Music().volume, 3);
    }

    [Fact]
    public void ASoundPlaysOnlyInTheScenesItsFilterHolds()
    {
        ToMainMenu();
        Assert.NotNull(ICSoundPlayer.Instance.PlaySound(Sounds.Effect("Main", BAScense.ScenseType.stMain)));
        Assert.NotNull(ICSoundPlayer.Instance.PlaySound(Sounds.Effect("All")));
        Assert.Null(ICSoundPlayer.Instance.PlaySound(Sounds.Effect("Combat", BAScense.ScenseType.stCombat)));
        Assert.Null(ICSoundPlayer.Instance.PlaySound(Sounds.Effect("Intro", BAScense.ScenseType.stIntro)));
        Assert.Null(ICSoundPlayer.Instance.PlaySound(Sounds.Effect("Tower", BAScense.ScenseType.stUnlimitedLevel)));
    }
}
