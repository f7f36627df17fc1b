using UnityEngine;
using Xunit;

public class SmokeTests
{
    [Fact]
    public void MenuStartsWithMusicOnTrackZero()
    {
        Game.Start(0);
        Game.Run("wait 2");
        Assert.Equal(0, BGMSingleton.bGMSingleton.trackNumber);
        Assert.True(BGMSingleton.bGMSingleton.bgm[0].isPlaying);
    }
}
