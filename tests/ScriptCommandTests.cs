using UnityEngine;
using LSGlobals = com.dornetro.unityLibraries.LS.Globals;

namespace Game.Tests;

/// <summary>
/// The game loaded in this process by the player, as MainScript registers it, so a test can hand an
/// event-script command to GameScript as a room's script hands it. The game is loaded once for the
/// class, and each test leaves it on the title.
/// </summary>
public sealed class LoadedGame : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string save = Directory.CreateTempSubdirectory("game-save").FullName;

    public LoadedGame()
    {
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", save);
        Console.SetOut(output);
        Player.Load();
    }

    /// <summary>Runs a player's command and returns what it printed.</summary>
    public string Command(string command)
    {
        output.GetStringBuilder().Clear();
        Player.Command(command);
        return output.ToString();
    }

    /// <summary>Runs an event-script line, then one frame, and returns what they printed.</summary>
    public string Script(string line)
    {
        output.GetStringBuilder().Clear();
        GameScript.ProcessEvent(line);
        Player.Command("wait 1");
        return output.ToString();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(save, true);
    }
}

/// <summary>Script commands that no room's script uses, handed on as a script line would be.</summary>
public class ScriptCommandTests(LoadedGame game) : IClassFixture<LoadedGame>
{
    const string Market = "url: market://details?id=";

    [Fact]
    public void TheEndingsGameclearOpensTheClearScreen()
    {
        string shown = game.Script("gameclear");
        Assert.Contains("ads shown: DornetroAd\nad DornetroAd at 0,-336\n", shown);
        Assert.Contains("analytics: director clear clear\n", shown);
        Assert.EndsWith("\nLayout_Clear\n  clear_button_top\n  clear_button_review\n  clear_button_more\n  clear_button_next\n--\n", shown);
        Assert.Contains(Market + LSGlobals.androidPackage + "\n", game.Command("tap clear_button_review"));
        StoreLink.Opened(game.Command("tap clear_button_more"), "clear");
        Assert.Contains("url: http://games.example/category.html?category=escape\n", game.Command("tap clear_button_next"));
        Assert.Contains("\nLayout_Title\n", game.Command("tap clear_button_top"));
        game.Script("gameclear");
        Assert.Contains("\nLayout_Title\n", game.Command("back"));
    }

    [Fact]
    public void ScriptCommandOpensEachRegisteredEndingScreen()
    {
        foreach (var (screen, label) in new[] { ("ClearBad", "deadclear"), ("ClearHappy", "aliveclear") })
        {
            string shown = game.Script("changescenery() " + screen);
            Assert.Contains("analytics: director clear " + label + "\n", shown);
            Assert.EndsWith("\nLayout_" + screen + "\n  clear_button_top\n  clear_button_review\n  clear_button_more\n  clear_button_next\n  banner\n--\n", shown);

            Assert.Contains(Market + LSGlobals.androidPackage + "\n", game.Command("tap clear_button_review"));
            StoreLink.Opened(game.Command("tap clear_button_more"), label);
            Assert.Contains("url: http://moe.example/category.html?category=escape\n", game.Command("tap clear_button_next"));
            StoreLink.Opened(game.Command("tap banner"), "yoko");

            string left = game.Command(screen == "ClearBad" ? "back" : "tap clear_button_top");
            Assert.Contains("\nLayout_Title\n", left);
            Assert.DoesNotContain("Layout_" + screen, left);
        }
    }

    [Fact]
    public void ObjectMoveCommandsMoveAnObjectOfTheCurrentRoom()
    {
        game.Command("tap title_button_start");
        Assert.DoesNotContain("  room1_emblem\n", game.Script("objectmoveout room1_emblem"));
        Assert.Contains("  room1_emblem\n", game.Script("objectmovein room1_emblem"));
        Assert.Contains("\nLayout_Title\n", game.Command("back"));
    }
}
