namespace Game.Tests;

public class GameScreenTests
{
    [Fact]
    public void TheWalkthroughReachesTheClearScreen()
    {
        using var game = new GameProcess();
        game.Tap("title_button_start");
        Route.Play(game, "walkthrough.txt");
        Assert.Equal(new[] { "Layout_Clear" }, game.Layouts);
        Assert.DoesNotContain("exception", game.Quit());
    }
}
