/*
 * Test hook that plays Mod through the shared sound player.
 */
using UnityEngine;

public class ICTTSoundplay : NFTest<MonoBehaviour>
{
    public ICSoundEFF Mod;

    protected override void DoTest()
    {
        ICSpeaker.SOUND.PlaySound(Mod);
    }
}
