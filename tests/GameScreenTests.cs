/*
 * End-to-end tests that drive the game through a GameProcess with taps, event advances, bag
 * selections and raw commands, then check the rendered screen text, the output of the last command
 * and the stack of open layouts. Most tests start from NewGame in room 1 and build up state one
 * tap at a time, so the order of taps inside a test matters: each assertion depends on the items,
 * flags and room that the earlier taps produced. Route.Play replays named sections of the route
 * files to reach deep puzzle states without spelling out every tap. Every test ends by quitting
 * and checking that the process output holds no exception.
 */
using System.Text.RegularExpressions;

namespace Game.Tests;

public class GameScreenTests
{
    /// <summary>A new game in room 1, its opening dialogue paged through.</summary>
    static GameProcess NewGame()
    {
        var game = new GameProcess();
        game.Tap("title_button_start");
        // The first test checks right after NewGame that no event tap area and no character block
        // are left, so this count must match the length of the intro.
        game.Advance(8);
        return game;
    }

    /// <summary>
    /// Builds the full tap path from the short layout name with the same mapping the route files
    /// use, so Room4Detail3 and room4detail3_ball2_hole become
    /// Layout_Room4_Detail3/room4detail3_ball2_hole.
    /// </summary>
    static void Tap(GameProcess game, string layout, string name) => game.Tap(Route.Layout(layout) + "/" + name);

    [Fact]
    public void DialogueLinesShowWithTheirCharacterWaitForATapAndEndCleared()
    {
        using var game = NewGame();
        Assert.DoesNotContain("EventModeTapArea", game.Screen);
        Assert.DoesNotContain("Character", game.Screen);
        // Leaving room 1 and coming back re-enters the room, which is when its opening script
        // could start again.
        game.Send("tap RoomChangeArrowLeft");
        game.Send("tap RoomChangeArrowRight");
        Assert.DoesNotContain("NoCharacter", game.Screen); // the intro's flag line keeps it from playing again

        game.Tap("RoomChangeArrowLeft");
        // Room 4 is one left of room 1, so taking the club here shows the mini character's line
        // and the item-get popup together.
        Tap(game, "Room4", "room4_club");
        Assert.Contains("  MiniCharacter\n    MiniFace [mini_sakura_warai]\n    MiniTextArea \"棍棒ゲットです♪\"\n", game.Screen);
        Assert.Contains("Layout_ItemGet\n  item [item_get_2]\n", game.Screen);
        game.Advance(1); // the script's changeimagesbyflag() closes the popup, its end clears the text
        Assert.DoesNotContain("Layout_ItemGet", game.Screen);
        Assert.DoesNotContain("MiniCharacter", game.Screen);

        game.Tap("RoomChangeArrowLeft");
        // From room 4 two lefts pass room 3 and reach room 2; Select(2) then picks the club, item
        // 2, before the vase is tapped.
        game.Tap("RoomChangeArrowLeft");
        game.Select(2);
        Tap(game, "Room2", "room2_vase_right");
        // Sound cues appear only in the output of the last command, not in the screen text, so
        // they are checked in Last.
        Assert.Contains("sound: Sound/stone_break\n", game.Last);
        Assert.Contains("MiniFace [mini_sakura_warai]\n    MiniTextArea \"今日も元気に割りますよ♪\"", game.Screen);
        game.Advance(1);
        Assert.Contains("MiniFace [mini_charlotte_nigawarai]\n    MiniTextArea \"本当にいいのかな～？\"", game.Screen);
        // Each advance moves on one line, and each change of presentation replaces the previous
        // character block instead of stacking on it: mini character, then a bare text box with a
        // sound, then the big character with its face parts and voice.
        game.Advance(1);
        Assert.Contains("sound: Sound/big_door\n", game.Last);
        Assert.Contains("  NoCharacter\n    OnlyTextArea \"ガタン！！\"\n", game.Screen);
        Assert.DoesNotContain("MiniCharacter", game.Screen);
        game.Advance(1);
        Assert.Contains("sound: Sound/Voice/s_6\n", game.Last);
        Assert.Contains("  BigCharacter\n    body [sakura_body]\n    etc [sakura_odoroki_etc]\n    eye [sakura_odoroki_eye]\n"
            + "    lip [sakura_odoroki_lip]\n    BigTextArea \"あっっ\"\n", game.Screen);
        Assert.DoesNotContain("NoCharacter", game.Screen);
        // Five lines go by unchecked to reach the last line of the scene; the one advance after it
        // ends the event.
        game.Advance(5);
        Assert.Contains("BigTextArea \"何でだろう、竜王側に全く非を感じないよ\"", game.Screen);
        game.Advance(1);
        Assert.DoesNotContain("EventModeTapArea", game.Screen);
        // The bare word Character matches MiniCharacter, BigCharacter and NoCharacter, so a single
        // check confirms that no text block of any kind is left.
        Assert.DoesNotContain("Character", game.Screen);
        Assert.DoesNotContain("exception", game.Quit());
    }

    [Fact]
    public void TheBigCharacterBlinksAndMovesItsLipsOnlyWhileItsVoicePlays()
    {
        using var game = new GameProcess();
        game.Tap("title_button_start");
        game.Advance(1); // voice s_1, then textbig sakura_hohoemi
        string eye = "", lip = "";
        // Takes 40 samples one wait apart and records each as o for open or c for closed, which
        // turns the eye and lip states into strings that the patterns can match.
        for (int i = 0; i < 40; i++)
        {
            game.Send("wait 1");
            eye += game.Screen.Contains("eye [sakura_hohoemi_eye_close]") ? 'c' : 'o';
            lip += game.Screen.Contains("lip [sakura_hohoemi_lip_close]") ? 'c' : 'o';
        }
        Assert.Matches("^o{20,}c{3}o+$", eye); // shut 0.1 s, 1 s after the game screen opened
        // A run of open samples, exactly three closed, three to seven open, and three closed
        // again: at least two lip movements have to fall inside the sampled window.
        Assert.Matches("^o+ccco{3,7}ccc", lip); // shut 0.1 s, open 0.1 or 0.2 s

        // With the sound switched off no voice plays, so the lips stay open.
        game.Send("back");
        // Back on the game screen returns to the title, where SoundSwitch turns the sound off
        // before continue resumes the saved game.
        game.Tap("SoundSwitch");
        game.Tap("title_button_continue");
        game.Advance(1);
        Assert.DoesNotContain("sound:", game.Last);
        Assert.Contains("lip [sakura_hohoemi_lip]", game.Screen);
        for (int i = 0; i < 20; i++)
        {
            game.Send("wait 1");
            // With no voice, none of the 20 samples may show a closed lip; blinking is not checked
            // here.
            Assert.DoesNotContain("lip_close", game.Screen);
        }
        Assert.DoesNotContain("exception", game.Quit());
    }

    [Fact]
    public void RoomArrowsWrapInStageOneAndACloseUpReturnsToItsRoom()
    {
        using var game = NewGame();
        game.Tap("RoomChangeArrowLeft");
        // Layouts lists the open layouts from bottom to top, with Layout_Game always under the
        // room.
        Assert.Equal(new[] { "Layout_Game", "Layout_Room4" }, game.Layouts);
        game.Tap("RoomChangeArrowLeft");
        Assert.Equal(new[] { "Layout_Game", "Layout_Room3" }, game.Layouts);
        game.Tap("RoomChangeArrowRight");
        // Room 1 left to room 4, left to room 3, then two rights come back through room 4 to room
        // 1, so the four rooms form a ring.
        game.Tap("RoomChangeArrowRight");
        Assert.Equal(new[] { "Layout_Game", "Layout_Room1" }, game.Layouts);

        Tap(game, "Room1", "room1_lever1");
        // A close-up is pushed on top of its room instead of replacing it, which is why going back
        // lands on the same room.
        Assert.Equal(new[] { "Layout_Game", "Layout_Room1", "Layout_Room1_Detail1" }, game.Layouts);
        Assert.Contains("  BackToRoomArrow\n", game.Screen);
        Assert.DoesNotContain("RoomChangeArrow", game.Screen);
        game.Tap("BackToRoomArrow");
        Assert.Equal(new[] { "Layout_Game", "Layout_Room1" }, game.Layouts);
        // While a close-up is open, BackToRoomArrow takes the place of the room-change arrows, and
        // closing it restores both arrows in left-then-right order.
        Assert.Contains("  RoomChangeArrowLeft\n  RoomChangeArrowRight\n", game.Screen);
        Assert.DoesNotContain("BackToRoomArrow", game.Screen);
        Assert.DoesNotContain("exception", game.Quit());
    }

    [Fact]
    public void TheBagFillsTheFirstFreeSlotSelectsAndDeselectsAndAUsedItemLeavesIt()
    {
        using var game = NewGame();
        Tap(game, "Room1", "room1_lever1");
        // The yellow ball goes into slot 1, the first free slot of the empty bag, as item_1.
        Tap(game, "Room1Detail1", "room1detail1_ball_yellow");
        Assert.Contains("  ItemImage1 [item_1]\n", game.Screen);
        Assert.Contains("Layout_ItemGet\n  item [item_get_1]\n", game.Screen);
        // Pages past the pickup event so the bag takes taps.
        game.Advance(2);
        game.Tap("ItemArea1");
        Assert.Contains("  ItemArea1 [game_item_base_selected]\n", game.Screen);
        game.Tap("ItemArea1");
        Assert.Contains("  ItemArea1 [game_item_base]\n", game.Screen);
        // The first tap selects slot 1 and the second deselects it; the third selects it again, so
        // the empty-slot tap below has a selection to keep.
        game.Tap("ItemArea1");
        game.Tap("ItemArea2"); // an empty slot leaves the selection as it is
        Assert.Contains("  ItemArea1 [game_item_base_selected]\n", game.Screen);

        game.Tap("BackToRoomArrow");
        game.Tap("RoomChangeArrowLeft");
        Tap(game, "Room4", "room4_club");
        // The club lands in slot 2, the next free slot after the yellow ball.
        Assert.Contains("  ItemImage1 [item_1]\n  ItemImage2 [item_2]\n", game.Screen);
        game.Advance(1);
        Tap(game, "Room4", "room4_stand_top1");
        // The yellow ball is still selected from above, so tapping the hole uses it: slot 1 is
        // emptied and deselected, and the hole object disappears from the close-up.
        Tap(game, "Room4Detail3", "room4detail3_ball2_hole");
        Assert.Contains("MiniTextArea \"ここの玉だったんだ\"", game.Screen);
        Assert.DoesNotContain("[item_1]", game.Screen);
        Assert.Contains("  ItemArea1 [game_item_base]\n", game.Screen);
        Assert.DoesNotContain("room4detail3_ball2_hole", game.Screen);

        game.Advance(1);
        game.Tap("BackToRoomArrow");
        game.Tap("RoomChangeArrowLeft");
        game.Tap("RoomChangeArrowLeft");
        Tap(game, "Room2", "room2_window2");
        Tap(game, "Room2Detail2", "room2detail2_cloth");
        // The cloth's item 6 fills slot 1, the gap left by the used ball, ahead of the club in
        // slot 2, so new items fill the first gap rather than going after the last item.
        Assert.Contains("  ItemImage1 [item_6]\n  ItemImage2 [item_2]\n", game.Screen);
        Assert.DoesNotContain("exception", game.Quit());
    }

    [Fact]
    public void TheWalkthroughReachesTheClearScreen()
    {
        using var game = new GameProcess();
        game.Tap("title_button_start");
        // With no section named, Route.Play runs every line of the file, whatever section it sits
        // in.
        Route.Play(game, "walkthrough.txt");
        Assert.Equal(new[] { "Layout_Clear" }, game.Layouts);
        Assert.DoesNotContain("exception", game.Quit());
    }

    [Fact]
    public void TheBannerOpensItsStoreUrlAndTheBackKeyReturnsToTheTitle()
    {
        using var game = NewGame();
        game.Tap("Layout_Game/banner");
        StoreLink.Opened(game.Last, "banner");
        game.Send("back");
        // Back from the game screen closes the game and room layouts together and leaves only the
        // title.
        Assert.Equal(new[] { "Layout_Title" }, game.Layouts);
        Assert.DoesNotContain("exception", game.Quit());
    }

    [Fact]
    public void AnItemOnTheWrongObjectIsRefusedAndKept()
    {
        using var game = NewGame();
        game.Tap("RoomChangeArrowLeft");
        Tap(game, "Room4", "room4_club");
        game.Advance(1);
        // Selects the club, item 2, which sits in slot 1 because nothing else has been picked up
        // in this game.
        game.Select(2);
        Tap(game, "Room4", "room4_skull14"); // a line of its own for the club
        Assert.Contains("MiniTextArea \"棍棒じゃ倒せないよ\"", game.Screen);
        game.Advance(1);
        // The refused club leaves the skull in place.
        Assert.Contains("  room4_skull14\n", game.Screen);
        Tap(game, "Room4", "room4_stand_top1");
        Tap(game, "Room4Detail3", "room4detail3_ball2_hole"); // the line for any other item
        Assert.Contains("MiniTextArea \"この穴何かしら？\"", game.Screen);
        Assert.Contains("  room4detail3_ball2_hole\n", game.Screen);
        // Both refusals keep the club in slot 1 and keep it selected.
        Assert.Contains("  ItemArea1 [game_item_base_selected]\n", game.Screen);
        Assert.Contains("  ItemImage1 [item_2]\n", game.Screen);
        Assert.DoesNotContain("exception", game.Quit());
    }

    [Fact]
    public void WrongPuzzleAnswersAreRefusedAndAFullBagRefusesAPickup()
    {
        using var game = new GameProcess();
        game.Tap("title_button_start");

        // Room 2's dial: a digit wraps from 9 to 0, and leaving the close-up sets it back.
        Route.Play(game, "detour.txt", "room 2 dial");
        // Eleven taps take the first digit from 0 through 9, wrap to 0 on the tenth and stop on 1,
        // showing the wrap without solving the dial.
        for (int i = 0; i < 11; i++) Tap(game, "Room2Detail4", "panel1");
        Assert.Contains("  number1 [room2detail4_number1]\n", game.Screen);
        Assert.DoesNotContain("answer_after", game.Screen);
        game.Tap("BackToRoomArrow");
        Tap(game, "Room2", "room2_panel_quest");
        // Reopening the close-up from the room shows the digit back at 0.
        Assert.Contains("  number1 [room2detail4_number0]\n", game.Screen);

        // Room 3's tiles: OK on a wrong answer turns every tile back to 1.
        Route.Play(game, "detour.txt", "room 3 tiles");
        Tap(game, "Room3Detail4", "panel1");
        Tap(game, "Room3Detail4", "panel2");
        Tap(game, "Room3Detail4", "room3detail4_button_ok");
        // After OK on a wrong pattern both tapped tiles show their first image again.
        Assert.Contains("  panel1 [room3detail4_panel11]\n  panel2 [room3detail4_panel21]\n", game.Screen);
        Assert.DoesNotContain("answer_after", game.Screen);

        // Room 1's buttons: no count before the crystal is in; a wrong press starts the order over.
        Route.Play(game, "detour.txt", "room 1 buttons");
        Tap(game, "Room1Detail2", "button3");
        // Before the crystal is placed, a button only gives a line of dialogue.
        Assert.Contains("MiniTextArea \"紫水晶みたいね\"", game.Screen);
        game.Advance(1);
        // Item 14 is selected and placed in the button-4 hole, which turns the buttons on.
        game.Select(14);
        Tap(game, "Room1Detail2", "room1detail2_button4_hole");
        game.Advance(2);
        foreach (int button in new[] { 3, 4, 1, 2, 1 }) Tap(game, "Room1Detail2", "button" + button);
        Assert.DoesNotContain("answer_after", game.Screen);
        // These five presses are not the right order, so no answer image appears and no event
        // starts.
        Assert.DoesNotContain("EventModeTapArea", game.Screen);

        // Room 6's pole: OK after two presses sets the rings back, and so does a sixth press.
        Route.Play(game, "detour.txt", "room 6 pole");
        Tap(game, "Room6Detail5", "room6detail5_pole");
        Tap(game, "Room6Detail5", "room6detail5_pole");
        Assert.Contains("  ring13\n", game.Screen);
        Assert.DoesNotContain("ring11", game.Screen);
        Tap(game, "Room6Detail5", "room6detail5_button_ok");
        // OK after only two presses brings back ring11 and ring12, the starting rings.
        Assert.Contains("  ring11\n  ring12\n", game.Screen);
        Assert.DoesNotContain("answer_after", game.Screen);
        for (int i = 0; i < 5; i++) Tap(game, "Room6Detail5", "room6detail5_pole");
        Assert.DoesNotContain("ring15", game.Screen);
        // Five presses in a row never show ring15; the sixth press sets all five rings back.
        Tap(game, "Room6Detail5", "room6detail5_pole");
        Assert.Contains("  ring11\n  ring12\n  ring13\n  ring14\n  ring15\n", game.Screen);

        // Five items in the bag: the red key is refused and stays where it is.
        Route.Play(game, "detour.txt", "red key");
        // Counts the slot lines that hold an item image: all five slots are full before the key is
        // tapped.
        Assert.Equal(5, Regex.Matches(game.Screen, @"  ItemImage\d \[item_").Count);
        Tap(game, "Room6Detail6", "room6detail6_key_red");
        Assert.Contains("OnlyTextArea \"！アイテム欄がいっぱいです。今あるアイテムを使って下さい。\"", game.Screen);
        game.Advance(1);
        Assert.Contains("  room6detail6_key_red\n", game.Screen);
        // The key does not enter the bag as item_19 after the popup is paged away.
        Assert.DoesNotContain("[item_19]", game.Screen);
        Assert.DoesNotContain("exception", game.Quit());
    }
}
