/*
 * Drives a game process through its title screen and checks which layouts it shows, what it prints
 * and what it keeps between runs. Each test starts its own GameProcess and disposes it with using.
 * Tests that span a restart quit the first process and start a second on the first one's SaveDir,
 * so the second reads what the first saved. Longer setups reach later rooms by replaying named
 * sections of a walkthrough route.
 */
namespace Game.Tests;

public class TitleTests
{
    [Fact]
    public void StartOnAGameUnderWayAsksFirstAndOkResetsAllButTheCoins()
    {
        // Builds a game under way: the hint coin is collected and item_1 is picked up, so a reset
        // has something to clear.
        using var game = new GameProcess();
        game.Tap("title_button_start");
        game.Advance(8);
        game.Tap("room1_hint_coin");
        game.Advance(1);
        game.Tap("room1_lever1");
        game.Tap("room1detail1_ball_yellow");
        game.Advance(2);
        Assert.Contains("ItemImage1 [item_1]", game.Screen);
        // Back returns to the title with the game still under way, which is why the next start
        // opens the confirmation dialog.
        game.Send("back");

        game.Tap("title_button_start");
        Assert.Equal(new[] { "Layout_Title", "Layout_Title_Dialog" }, game.Layouts);
        game.Tap("dialog_cancel");
        Assert.Equal(new[] { "Layout_Title" }, game.Layouts);

        game.Tap("title_button_start");
        game.Tap("dialog_ok");
        // After OK the item is gone and the lever is back, but room1_hint_coin stays absent, so
        // the collected coin survives the reset.
        Assert.Equal(new[] { "Layout_Game", "Layout_Room1" }, game.Layouts);
        Assert.DoesNotContain("ItemImage1", game.Screen);
        Assert.Contains("room1_lever1", game.Screen);
        Assert.DoesNotContain("room1_hint_coin", game.Screen);
        game.Advance(1);
        Assert.Contains("ここのお城はいつもガッポリ♪", game.Screen);
    }

    /// <summary>
    /// The three sections are replayed in order, each starting where the one before left off, and
    /// finish stage one.
    /// </summary>
    static void PlayStageOne(GameProcess game)
    {
        game.Tap("title_button_start");
        foreach (string section in new[] { "to coin 3", "to coin 4", "to stage 2" }) Route.Play(game, "walkthrough.txt", section);
    }

    [Fact]
    public void ContinueAfterARestartPicksUpTheSave()
    {
        using var first = new GameProcess();
        PlayStageOne(first);
        first.Advance(11);
        first.Tap("room5_shield");
        first.Advance(1);
        // The first process quits before the second starts on its SaveDir, so the second opens
        // from the save the first left.
        first.Quit();

        using var game = new GameProcess(first.SaveDir);
        game.Tap("title_button_continue");
        Assert.Equal(new[] { "Layout_Game", "Layout_Room5" }, game.Layouts);
        Assert.Contains("ItemImage1 [item_16]", game.Screen);
        Assert.DoesNotContain("room5_shield", game.Screen);
        Assert.DoesNotContain("BigCharacter", game.Screen);
    }

    [Fact]
    public void ANewGameAfterStageTwoInTheSameRunGetsStageOneTextures()
    {
        using var game = new GameProcess();
        PlayStageOne(game);
        game.Send("back");
        game.Tap("title_button_start");
        game.Tap("dialog_ok");
        Assert.Equal(new[] { "Layout_Game", "Layout_Room1" }, game.Layouts);
        // Only the last three atlas lines are compared, so stage-two loads printed earlier in the
        // run do not count.
        string[] atlases = game.Quit().Split('\n').Where(line => line.StartsWith("atlas ")).ToArray();
        Assert.Equal(new[]
        {
            "atlas texture_room_2: Image/Room/room_expansion_texture1",
            "atlas texture_room_3: Image/Room/room_expansion_texture2",
            "atlas texture_room_4: Image/Room/room_expansion_texture3",
        }, atlases[^3..]);
    }

    [Fact]
    public void LinksOpenTheirPages()
    {
        using var game = new GameProcess();
        Assert.Contains("url: http://games.example/category.html?category=escape\n", game.Tap("title_button_other_game"));
        Assert.Contains("url: http://games.example/character.html\n", game.Tap("title_button_prof"));
    }

    [Fact]
    public void TheSoundSwitchIsSavedAndSilencesTheGame()
    {
        using var first = new GameProcess();
        Assert.Contains("SoundSwitch [sound_off]", first.Tap("SoundSwitch"));
        first.Tap("title_button_start");
        // With the switch off, a tap prints no sound line; the second run shows the same switch
        // saved and turned back on.
        Assert.DoesNotContain("sound:", first.Tap("EventModeTapArea"));
        first.Quit();

        using var game = new GameProcess(first.SaveDir);
        Assert.Contains("SoundSwitch [sound_off]", game.Screen);
        Assert.Contains("SoundSwitch [sound_on]", game.Tap("SoundSwitch"));
        game.Tap("title_button_continue");
        Assert.Contains("sound: Sound/Voice/s_1", game.Tap("EventModeTapArea"));
    }

    [Fact]
    public void TheBackKeyQuitsThroughTheFinishAd()
    {
        using var game = new GameProcess();
        Assert.Contains("ad finish-time confirmation: quit", game.Send("back"));
        Assert.True(game.Exited);
    }

    [Fact]
    public void AnUnreachableServerShowsTheConnectionPopup()
    {
        using var game = new GameProcess();
        // Set before any tap, so the start tap already finds the server down.
        game.ServerDown = true;
        game.Tap("title_button_start");
        Assert.Equal(new[] { "Layout_Title", "Layout_TitlePop" }, game.Layouts);
        game.Tap("background");
        Assert.Equal(new[] { "Layout_Title" }, game.Layouts);
        // Continue shows the same popup, not only start.
        game.Tap("title_button_continue");
        Assert.Equal(new[] { "Layout_Title", "Layout_TitlePop" }, game.Layouts);
    }
}
