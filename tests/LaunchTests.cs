/*
 * Checks the first launch: only the title is open, with sound on and its ads and startup analytics
 * logged; start opens room 1 on an empty text box, and the first event tap shows the first voiced
 * big-character line.
 */
namespace Game.Tests;

public class LaunchTests
{
    [Fact]
    public void StartsAtTheTitleAndStartOpensRoom1WithTheIntro()
    {
        using var game = new GameProcess();
        Assert.Equal(new[] { "Layout_Title" }, game.Layouts);
        Assert.Contains("  title_button_start\n", game.Screen);
        Assert.Contains("  SoundSwitch [sound_on]\n", game.Screen);
        Assert.Contains("ads shown: IMobileBannerAd, DornetroAd\n", game.Last);
        Assert.Contains("analytics: forProgrammer start mainScript\n", game.Last);

        game.Tap("title_button_start");
        Assert.Equal(new[] { "Layout_Game", "Layout_Room1" }, game.Layouts);
        Assert.Contains("  NoCharacter\n    OnlyTextArea\n", game.Screen);

        game.Tap("EventModeTapArea");
        Assert.Contains("BigTextArea \"ここのお城はいつもガッポリ♪\"", game.Screen);
        Assert.Contains("sound: Sound/Voice/s_1\n", game.Last);
        Assert.DoesNotContain("exception", game.Quit());
    }
}
