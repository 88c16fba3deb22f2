using System.Text.RegularExpressions;

namespace Game.Tests;

/// <summary>The hint shop: hint coins, the hint list, hints and extra hints, paid through the point server.</summary>
public class HintShopTests
{
    /// <summary>A new game, started and past the intro, in room 1.</summary>
    static GameProcess Start()
    {
        var game = new GameProcess();
        game.Tap("title_button_start");
        game.Advance(8);
        return game;
    }

    /// <summary>That layout's part of the last screen.</summary>
    static string Part(GameProcess game, string layout)
    {
        var match = Regex.Match(game.Screen, "(?<=^|\n)" + layout + "\n(  .*\n)*");
        Assert.True(match.Success, layout + " is not open:\n" + game.Screen);
        return match.Value;
    }

    /// <summary>The two nowPoint digits showing a balance.</summary>
    static string Points(int n) => $"  nowPoint\n    number_1 [{n / 10}]\n    number_2 [{n % 10}]\n";

    /// <summary>The four buttons of a list page, each with its cover.</summary>
    static string Slots(int page) => string.Concat(Enumerable.Range(page * 4 - 3, 4).Select(n =>
        $"  hint_list_button{n - page * 4 + 4} [hint_list_button{n}]\n  hint_list_before{n - page * 4 + 4} [hint_list_before{n}]\n"));

    static string OfferWall(GameProcess game) =>
        "offer wall opened for " + Regex.Match(File.ReadAllText(Path.Combine(game.SaveDir, "PlayerPrefs.json")), "\"UUID\":\"([-0-9a-f]{36})\"").Groups[1].Value + "_YOUR_APP_ID\n";

    // Job 1; the coin and the tally also outlast a new game, which resets only flags and items.
    [Fact]
    public void AHintCoinAddsAPointAndIsTakenForGood()
    {
        using var game = Start();
        game.Tap("Layout_Room1/room1_hint_coin");
        Assert.Contains("OnlyTextArea \"ヒントコインを入手しました\"", game.Screen);
        Assert.DoesNotContain("room1_hint_coin", game.Screen);
        game.Advance(1);
        game.Tap("game_helpIcon");
        Assert.EndsWith(Points(1), Part(game, "Layout_HintList"));
        game.Tap("hint_coin_conf");
        Assert.EndsWith("  hintCoinRest\n    hint_popup_batsu\n    restCoin\n      number1 [0]\n      number2 [9]\n", Part(game, "Layout_HintPop"));
        game.Quit();

        using var again = new GameProcess(game.SaveDir);
        again.Tap("title_button_start");
        again.Tap("dialog_ok");
        Assert.Contains("Layout_Room1\n  room1_lever1\n", again.Screen);
        again.Advance(8);
        again.Tap("game_helpIcon");
        again.Tap("hint_coin_conf");
        Assert.EndsWith("      number2 [9]\n", Part(again, "Layout_HintPop"));
        Assert.DoesNotContain("exception", again.Quit());
    }

    // Job 2
    [Fact]
    public void TheHelpIconOpensTheListAtPageOneAndItsArrowsPageThroughSix()
    {
        using var game = Start();
        game.Tap("game_helpIcon");
        Assert.Contains("ad full-screen rectangle shown\n", game.Last);
        Assert.Contains("  hint_coin_get\n  hint_page_move_arrow_right\n" + Slots(1), Part(game, "Layout_HintList"));
        Assert.EndsWith(Points(0), Part(game, "Layout_HintList"));
        game.Tap("hint_page_move_arrow_right");
        Assert.Contains("  hint_page_move_arrow_left\n  hint_page_move_arrow_right\n" + Slots(2), Part(game, "Layout_HintList"));
        for (int i = 3; i <= 6; i++) game.Tap("hint_page_move_arrow_right");
        // Only hint 21 is on the last page: the other three slots have no cover.
        Assert.Contains("  hint_coin_get\n  hint_page_move_arrow_left\n  hint_list_button1 [hint_list_button21]\n  hint_list_before1 [hint_list_before21]\n" +
            "  hint_list_button2 [hint_list_button22]\n  hint_list_before2 [dummy]\n", Part(game, "Layout_HintList"));
        game.Tap("hint_page_move_arrow_left");
        Assert.Contains("_left\n  hint_page_move_arrow_right\n" + Slots(5), Part(game, "Layout_HintList"));
        game.Tap("Layout_HintList/hint_back_arrow");
        Assert.Equal(new[] { "Layout_Game", "Layout_Room1" }, game.Layouts);
        game.Tap("game_helpIcon");
        Assert.Contains("_get\n  hint_page_move_arrow_right\n" + Slots(1), Part(game, "Layout_HintList"));
        Assert.DoesNotContain("exception", game.Quit());
    }

    // Job 3
    [Fact]
    public void ALockedHintAsksForCoinsUntilAPointUnlocksItForGood()
    {
        using var game = Start();
        game.Tap("game_helpIcon");
        game.Tap("hint_list_button1");
        Assert.StartsWith("Layout_HintPop\n  hintCoinGet\n", Part(game, "Layout_HintPop"));
        game.Tap("hintCoinGet/hint_popup_yes");
        Assert.Contains(OfferWall(game), game.Last);
        game.Tap("hintCoinGet/hint_popup_no");
        Assert.DoesNotContain("Layout_HintPop", game.Screen);
        game.Tap("hint_coin_get");
        Assert.Contains(OfferWall(game), game.Last);
        game.Tap("Layout_HintList/hint_back_arrow");
        game.Tap("Layout_Room1/room1_hint_coin");
        game.Advance(1);
        game.Tap("game_helpIcon");
        game.Tap("hint_list_button1");
        Assert.StartsWith("Layout_HintPop\n  hintCoinUse\n", Part(game, "Layout_HintPop"));
        game.Tap("hintCoinUse/hint_popup_no");
        Assert.DoesNotContain("Layout_HintPop", game.Screen);
        game.Tap("hint_list_button1");
        game.Tap("hintCoinUse/hint_popup_yes");
        Assert.Equal(new[] { "Layout_Game", "Layout_Room1", "Layout_HintList" }, game.Layouts);
        Assert.Contains("  hint_list_before1 [dummy]\n  hint_list_button2 [hint_list_button2]\n  hint_list_before2 [hint_list_before2]\n", game.Screen);
        Assert.EndsWith(Points(0), Part(game, "Layout_HintList"));
        game.Tap("hint_list_button1");
        Assert.Equal(new[] { "Layout_Game", "Layout_Room1", "Layout_Hint" }, game.Layouts);
        Assert.Contains("  hint_text [hint_1]\n", game.Screen);
        game.Quit();

        using var again = new GameProcess(game.SaveDir);
        again.Tap("title_button_continue");
        again.Tap("game_helpIcon");
        again.Tap("hint_list_button1");
        Assert.Contains("  hint_text [hint_1]\n", Part(again, "Layout_Hint"));
        Assert.DoesNotContain("exception", again.Quit());
    }
}
