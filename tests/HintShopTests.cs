/*
 * Tests for the hint shop. Hint coins found in rooms raise a point balance, points unlock hints in
 * a paged list and buy extra hints, and each hint screen has its own ad placement and banners.
 * Every test drives a GameProcess and checks pieces of the screen text: Part cuts out one layout's
 * block, Points and Slots build the expected digit and slot lines, and Ads pulls the last ad
 * placement out of a command's output. Several tests quit and open a second process on the same
 * SaveDir to show that coins and purchases persist. Deeper states come from walkthrough sections
 * played in order, each one continuing from where the previous one stopped.
 */
using System.Text.RegularExpressions;

namespace Game.Tests;

/// <summary>The hint shop: hint coins, the hint list, hints and extra hints, paid through the point server.</summary>
public class HintShopTests
{
    /// <summary>
    /// Expected Ads output for the three placements: the game screen shows both icon ads, the hint
    /// screens only the bottom one at y -365, and a hint popup raises that ad to y -220.
    /// </summary>
    const string GameAds = "ads shown: IMobileIconAd_bottom, IMobileIconAd_top\nad IMobileIconAd_bottom at 0,-365\n";
    const string LowAd = "ads shown: IMobileIconAd_bottom\nad IMobileIconAd_bottom at 0,-365\n";
    const string PopupAd = "ads shown: IMobileIconAd_bottom\nad IMobileIconAd_bottom at 0,-220\n";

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
        // Matches the layout's name line and every following line that starts with two spaces, so
        // nested children are included and the match stops at the next unindented layout; the
        // trailing newline keeps Layout_Hint from matching Layout_HintList.
        var match = Regex.Match(game.Screen, "(?<=^|\n)" + layout + "\n(  .*\n)*");
        // On a miss the failure message carries the whole screen, which shows which layouts were
        // open instead.
        Assert.True(match.Success, layout + " is not open:\n" + game.Screen);
        return match.Value;
    }

    /// <summary>The two nowPoint digits showing a balance.</summary>
    static string Points(int n) => $"  nowPoint\n    number_1 [{n / 10}]\n    number_2 [{n % 10}]\n";

    /// <summary>The ads the last command left: its last "ads shown" line and the moves after it.</summary>
    static string Ads(GameProcess game)
    {
        // Only the last ads line counts because one command can change the ads several times; with
        // no ads line at all the result is empty.
        int at = game.Last.LastIndexOf("ads shown: ");
        // Multiline makes ^ match at each line start, so only the ads line and the ad position
        // lines that follow it are kept, and any other output between them is dropped.
        return at < 0 ? "" : string.Concat(Regex.Matches(game.Last[at..], @"^(ads shown: .*|ad \S+ at .*)\n", RegexOptions.Multiline).Select(m => m.Value));
    }

    /// <summary>Plays on along walkthrough.md's route (tests/walkthrough.txt), through the sections named.</summary>
    static void Play(GameProcess game, params string[] sections)
    {
        // Sections run in the order given, each one continuing from the state the previous one
        // left.
        foreach (string section in sections) Route.Play(game, "walkthrough.txt", section);
    }

    /// <summary>The four buttons of a list page, each with its cover.</summary>
    static string Slots(int page) => string.Concat(Enumerable.Range(page * 4 - 3, 4).Select(n =>
        $"  hint_list_button{n - page * 4 + 4} [hint_list_button{n}]\n  hint_list_before{n - page * 4 + 4} [hint_list_before{n}]\n"));

    /// <summary>
    /// Builds the expected offer-wall line from the UUID stored in the save directory's
    /// PlayerPrefs.json, so the game must already have written that file.
    /// </summary>
    static string OfferWall(GameProcess game) =>
        "offer wall opened for " + Regex.Match(File.ReadAllText(Path.Combine(game.SaveDir, "PlayerPrefs.json")), "\"UUID\":\"([-0-9a-f]{36})\"").Groups[1].Value + "_YOUR_APP_ID\n";

    // Job 1; the coin and the tally also outlast a new game, which resets only flags and items.
    [Fact]
    public void AHintCoinAddsAPointAndIsTakenForGood()
    {
        using var game = Start();
        game.Tap("Layout_Room1/room1_hint_coin");
        Assert.Contains("OnlyTextArea \"ヒントコインを入手しました\"", game.Screen);
        // The coin disappears from the room as soon as it is taken.
        Assert.DoesNotContain("room1_hint_coin", game.Screen);
        game.Advance(1);
        game.Tap("game_helpIcon");
        Assert.EndsWith(Points(1), Part(game, "Layout_HintList"));
        game.Tap("hint_coin_conf");
        // The remaining count reads 0 and 9 after one coin, which matches the ten coins counted in
        // the fifth test.
        Assert.EndsWith("  hintCoinRest\n    hint_popup_batsu\n    restCoin\n      number1 [0]\n      number2 [9]\n", Part(game, "Layout_HintPop"));
        game.Quit();

        using var again = new GameProcess(game.SaveDir);
        again.Tap("title_button_start");
        // Starting a new game over an existing save goes through a confirmation dialog.
        again.Tap("dialog_ok");
        Assert.Contains("Layout_Room1\n  room1_lever1\n", again.Screen);
        again.Advance(8);
        again.Tap("game_helpIcon");
        again.Tap("hint_coin_conf");
        // The remaining count is still nine in the new game, so the coin taken before the restart
        // stays taken.
        Assert.EndsWith("      number2 [9]\n", Part(again, "Layout_HintPop"));
        Assert.DoesNotContain("exception", again.Quit());
    }

    // Job 2
    [Fact]
    public void TheHelpIconOpensTheListAtPageOneAndItsArrowsPageThroughSix()
    {
        using var game = Start();
        game.Tap("game_helpIcon");
        // Opening the list also shows a full-screen ad.
        Assert.Contains("ad full-screen rectangle shown\n", game.Last);
        // Page 1 has no left arrow, and every slot on it still has its cover.
        Assert.Contains("  hint_coin_get\n  hint_page_move_arrow_right\n" + Slots(1), Part(game, "Layout_HintList"));
        Assert.EndsWith(Points(0), Part(game, "Layout_HintList"));
        game.Tap("hint_page_move_arrow_right");
        Assert.Contains("  hint_page_move_arrow_left\n  hint_page_move_arrow_right\n" + Slots(2), Part(game, "Layout_HintList"));
        // Four more right taps go from page 2 to page 6, the last page.
        for (int i = 3; i <= 6; i++) game.Tap("hint_page_move_arrow_right");
        // Only hint 21 is on the last page: the other three slots have no cover and ask for no coin.
        Assert.Contains("  hint_coin_get\n  hint_page_move_arrow_left\n  hint_list_button1 [hint_list_button21]\n  hint_list_before1 [hint_list_before21]\n" +
            "  hint_list_button2 [hint_list_button22]\n  hint_list_before2 [dummy]\n", Part(game, "Layout_HintList"));
        game.Tap("hint_list_button2");
        // A slot with no hint opens no popup.
        Assert.DoesNotContain("Layout_HintPop", game.Screen);
        game.Tap("hint_page_move_arrow_left");
        Assert.Contains("_left\n  hint_page_move_arrow_right\n" + Slots(5), Part(game, "Layout_HintList"));
        game.Tap("Layout_HintList/hint_back_arrow");
        Assert.Equal(new[] { "Layout_Game", "Layout_Room1" }, game.Layouts);
        game.Tap("game_helpIcon");
        // Reopening the list starts on page 1 again; the page last viewed is not kept.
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
        // With a balance of 0, a covered hint offers a way to get coins instead of using one.
        Assert.StartsWith("Layout_HintPop\n  hintCoinGet\n", Part(game, "Layout_HintPop"));
        game.Tap("hintCoinGet/hint_popup_yes");
        Assert.Contains(OfferWall(game), game.Last);
        game.Tap("hintCoinGet/hint_popup_no");
        Assert.DoesNotContain("Layout_HintPop", game.Screen);
        // The list's own coin button opens the same offer wall.
        game.Tap("hint_coin_get");
        Assert.Contains(OfferWall(game), game.Last);
        game.Tap("Layout_HintList/hint_back_arrow");
        game.Tap("Layout_Room1/room1_hint_coin");
        game.Advance(1);
        game.Tap("game_helpIcon");
        game.Tap("hint_list_button1");
        // With one point the same slot now offers to spend it.
        Assert.StartsWith("Layout_HintPop\n  hintCoinUse\n", Part(game, "Layout_HintPop"));
        game.Tap("hintCoinUse/hint_popup_no");
        Assert.DoesNotContain("Layout_HintPop", game.Screen);
        game.Tap("hint_list_button1");
        game.Tap("hintCoinUse/hint_popup_yes");
        Assert.Equal(new[] { "Layout_Game", "Layout_Room1", "Layout_HintList" }, game.Layouts);
        // Spending the point removes hint 1's cover and closes the popup without opening the hint,
        // while hint 2 stays covered.
        Assert.Contains("  hint_list_before1 [dummy]\n  hint_list_button2 [hint_list_button2]\n  hint_list_before2 [hint_list_before2]\n", game.Screen);
        Assert.EndsWith(Points(0), Part(game, "Layout_HintList"));
        game.Tap("hint_list_button1");
        // An unlocked slot opens Layout_Hint in place of the list.
        Assert.Equal(new[] { "Layout_Game", "Layout_Room1", "Layout_Hint" }, game.Layouts);
        Assert.Contains("  hint_text [hint_1]\n", game.Screen);
        game.Quit();

        using var again = new GameProcess(game.SaveDir);
        again.Tap("title_button_continue");
        again.Tap("game_helpIcon");
        again.Tap("hint_list_button1");
        // After a restart, continue opens hint 1 straight away, so the unlock was saved.
        Assert.Contains("  hint_text [hint_1]\n", Part(again, "Layout_Hint"));
        Assert.DoesNotContain("exception", again.Quit());
    }

    // Job 4: two points are not enough for an extra hint, three are.
    [Fact]
    public void AnExtraHintCostsThreePointsAndThenOpensFromItsHint()
    {
        using var game = new GameProcess();
        game.Tap("title_button_start");
        Play(game, "to coin 3");
        game.Tap("game_helpIcon");
        game.Tap("hint_list_button1");
        game.Tap("hintCoinUse/hint_popup_yes");
        game.Tap("hint_list_button1");
        // Three coins minus the one point spent on hint 1 leave two.
        Assert.EndsWith(Points(2), Part(game, "Layout_Hint"));
        game.Tap("hint_more_hint_before");
        Assert.StartsWith("Layout_HintPop\n  hintMoreCoinGet\n", Part(game, "Layout_HintPop"));
        game.Tap("hintMoreCoinGet/hint_popup_yes");
        Assert.Contains(OfferWall(game), game.Last);
        game.Tap("hintMoreCoinGet/hint_popup_no");
        // Declining closes the popup and leaves the hint open.
        Assert.Equal(new[] { "Layout_Game", "Layout_Room4", "Layout_Hint" }, game.Layouts);
        game.Tap("Layout_Hint/hint_back_arrow");
        Assert.Equal(new[] { "Layout_Game", "Layout_Room4" }, game.Layouts);

        Play(game, "to coin 4");
        game.Tap("game_helpIcon");
        game.Tap("hint_list_button1");
        // The fourth coin brings the balance to three.
        Assert.EndsWith(Points(3), Part(game, "Layout_Hint"));
        game.Tap("hint_more_hint_before");
        game.Tap("hintMoreCoinUse/hint_popup_no");
        Assert.DoesNotContain("Layout_HintPop", game.Screen);
        game.Tap("hint_more_hint_before");
        Assert.StartsWith("Layout_HintPop\n  hintMoreCoinUse\n", Part(game, "Layout_HintPop"));
        game.Tap("hintMoreCoinUse/hint_popup_yes");
        // Buying spends all three points and swaps hint_more_hint_before for hint_more_hint_after
        // on the same screen.
        Assert.Equal("Layout_Hint\n  hint_back_arrow\n  hint_back_list\n  hint_text [hint_1]\n  hint_more_hint_after\n  banner [banner1]\n" + Points(0), Part(game, "Layout_Hint"));
        Assert.DoesNotContain("Layout_HintPop", game.Screen);
        game.Tap("hint_more_hint_after");
        Assert.Equal("Layout_HintMore\n  hint_back_arrow\n  hint_back_stage\n  hint_back_hint\n  more_hint_text [more_hint_1]\n  banner [banner1]\n" + Points(0), Part(game, "Layout_HintMore"));
        // The extra hint replaces the hint screen instead of opening on top of it.
        Assert.DoesNotContain("Layout_Hint\n", game.Screen);
        game.Tap("hint_back_hint");
        // hint_back_hint and hint_back_list each replace the current screen and keep the room and
        // close-up underneath.
        Assert.Equal(new[] { "Layout_Game", "Layout_Room2", "Layout_Room2_Detail3", "Layout_Hint" }, game.Layouts);
        game.Tap("hint_back_list");
        Assert.Equal(new[] { "Layout_Game", "Layout_Room2", "Layout_Room2_Detail3", "Layout_HintList" }, game.Layouts);
        game.Tap("hint_list_button1");
        game.Tap("hint_more_hint_after");
        game.Tap("hint_back_stage");
        Assert.Equal(new[] { "Layout_Game", "Layout_Room2", "Layout_Room2_Detail3" }, game.Layouts);
        game.Tap("game_helpIcon");
        game.Tap("hint_list_button1");
        game.Tap("hint_more_hint_after");
        game.Tap("Layout_HintMore/hint_back_arrow");
        // Both hint_back_stage and the back arrow on the extra-hint screen close the hint screens
        // and return to the close-up.
        Assert.Equal(new[] { "Layout_Game", "Layout_Room2", "Layout_Room2_Detail3" }, game.Layouts);
        game.Quit();

        using var again = new GameProcess(game.SaveDir);
        again.Tap("title_button_continue");
        again.Tap("game_helpIcon");
        again.Tap("hint_list_button1");
        // After a restart the extra hint is still bought.
        Assert.Contains("  hint_more_hint_after\n", Part(again, "Layout_Hint"));
        Assert.DoesNotContain("exception", again.Quit());
    }

    // Job 5: nine coins leave one to find; the tenth completes the set and unlocks the list.
    [Fact]
    public void TheCoinCheckCountsWhatRemainsAndAllTenUnlockEveryHint()
    {
        using var game = new GameProcess();
        game.Tap("title_button_start");
        Play(game, "to coin 3", "to coin 4", "to stage 2", "to coin 9");
        game.Tap("game_helpIcon");
        game.Tap("hint_coin_conf");
        // After nine coins the remaining count reads 0 and 1.
        Assert.EndsWith("    restCoin\n      number1 [0]\n      number2 [1]\n", Part(game, "Layout_HintPop"));
        game.Tap("hintCoinRest/hint_popup_batsu");
        Assert.DoesNotContain("Layout_HintPop", game.Screen);
        // Nine coins still leave the first page's covers in place.
        Assert.Contains(Slots(1), game.Screen);
        game.Tap("Layout_HintList/hint_back_arrow");

        Play(game, "to coin 10");
        game.Tap("game_helpIcon");
        // After the tenth coin no slot has a cover and the balance shows all ten points.
        Assert.DoesNotContain("hint_list_before", game.Screen);
        Assert.EndsWith(Points(10), Part(game, "Layout_HintList"));
        game.Tap("hint_coin_conf");
        // When every coin is found, the remaining count is replaced by a popup that holds only its
        // close button.
        Assert.Equal("Layout_HintPop\n  hintCoinComp\n    hint_popup_batsu\n", Part(game, "Layout_HintPop"));
        game.Tap("hintCoinComp/hint_popup_batsu");
        Assert.DoesNotContain("Layout_HintPop", game.Screen);
        for (int i = 2; i <= 6; i++) game.Tap("hint_page_move_arrow_right");
        Assert.DoesNotContain("hint_list_before", game.Screen);
        game.Tap("hint_list_button1");
        // Hint 21 on page 6 opens with its extra hint already available.
        Assert.Contains("  hint_text [hint_21]\n  hint_more_hint_after\n", Part(game, "Layout_Hint"));
        game.Tap("hint_more_hint_after");
        Assert.Contains("  more_hint_text [more_hint_21]\n", Part(game, "Layout_HintMore"));
        // The balance is still 10, so unlocking through the full set spent no points.
        Assert.EndsWith(Points(10), Part(game, "Layout_HintMore"));
        Assert.DoesNotContain("exception", game.Quit());
    }

    // Job 6
    [Fact]
    public void EachHintScreenPlacesItsAdsAndTheBannersOpenTheirUrls()
    {
        using var game = new GameProcess();
        game.Tap("title_button_start");
        Play(game, "to coin 3", "to coin 4");
        game.Tap("game_helpIcon");
        // The list screen shows no ads at all.
        Assert.Equal("ads shown: none\n", Ads(game));
        game.Tap("Layout_HintList/banner");
        StoreLink.Opened(game.Last, "banner");
        game.Tap("hint_list_banner");
        // The list has a second banner that opens a category page rather than a store link.
        Assert.Contains("url: http://portal.example/category.html?category=escape\n", game.Last);
        game.Tap("hint_list_button1");
        Assert.Equal(PopupAd, Ads(game));
        game.Tap("hintCoinUse/hint_popup_no");
        // Closing a popup over the list removes its ad again instead of keeping the popup's
        // placement.
        Assert.Equal("ads shown: none\n", Ads(game));
        game.Tap("hint_list_button1");
        game.Tap("hintCoinUse/hint_popup_yes");
        game.Tap("hint_list_button1");
        Assert.Equal(LowAd, Ads(game));
        game.Tap("Layout_Hint/banner");
        StoreLink.Opened(game.Last, "banner");
        game.Tap("hint_more_hint_before");
        Assert.Equal(PopupAd, Ads(game));
        game.Tap("hintMoreCoinUse/hint_popup_no");
        // Closing a popup over a hint screen brings back that screen's low ad.
        Assert.Equal(LowAd, Ads(game));
        game.Tap("hint_more_hint_before");
        game.Tap("hintMoreCoinUse/hint_popup_yes");
        game.Tap("hint_more_hint_after");
        Assert.Equal(LowAd, Ads(game));
        game.Tap("Layout_HintMore/banner");
        StoreLink.Opened(game.Last, "banner");
        game.Tap("Layout_HintMore/hint_back_arrow");
        // Leaving the hint screens brings back the game's two ads.
        Assert.Equal(GameAds, Ads(game));
        Assert.DoesNotContain("exception", game.Quit());
    }

    // Jobs 1 and 3 when the server can't be reached: the connection popup shows and nothing changes.
    [Fact]
    public void AnUnreachableServerShowsTheConnectionPopupAndChangesNothing()
    {
        using var game = Start();
        game.ServerDown = true;
        game.Tap("Layout_Room1/room1_hint_coin");
        // The coin tap opens the connection popup on top of the room, and the coin stays in the
        // room.
        Assert.Equal(new[] { "Layout_Game", "Layout_Room1", "Layout_TitlePop" }, game.Layouts);
        Assert.Contains("  room1_hint_coin\n", game.Screen);
        game.Tap("background");
        game.Tap("game_helpIcon");
        // The help icon also ends in the connection popup, so the list does not open while the
        // server is down.
        Assert.Equal(new[] { "Layout_Game", "Layout_Room1", "Layout_TitlePop" }, game.Layouts);
        game.Tap("background");

        game.ServerDown = false;
        game.Tap("Layout_Room1/room1_hint_coin");
        game.Advance(1);
        game.Tap("game_helpIcon");
        // The server is up for the coin pickup and for opening the list, so the balance is one
        // when the spend is tried.
        game.Tap("hint_list_button1");
        game.ServerDown = true;
        game.Tap("hintCoinUse/hint_popup_yes");
        Assert.Equal(new[] { "Layout_Game", "Layout_Room1", "Layout_HintList", "Layout_TitlePop" }, game.Layouts);
        // The failed spend leaves hint 1's cover in place.
        Assert.Contains("  hint_list_before1 [hint_list_before1]\n", game.Screen);
        game.Tap("background");
        game.ServerDown = false;
        game.Tap("hint_list_button1");
        // The point was not spent, so the same hint still offers to use a coin.
        Assert.StartsWith("Layout_HintPop\n  hintCoinUse\n", Part(game, "Layout_HintPop"));
        Assert.DoesNotContain("exception", game.Quit());
    }
}
