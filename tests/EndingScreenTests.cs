using UnityEngine;

namespace Game.Tests;

/// <summary>
/// The two ending screens that only an event script opens, run in this process: the player loads
/// the game as MainScript registers it, and the script command is handed to GameScript as a room's
/// script would hand it.
/// </summary>
public class EndingScreenTests
{
    [Fact]
    public void ScriptCommandOpensEachRegisteredEndingScreen()
    {
        string save = Directory.CreateTempSubdirectory("game-save").FullName;
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", save);
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Player.Load();
            foreach (var (screen, label) in new[] { ("ClearBad", "deadclear"), ("ClearHappy", "aliveclear") })
            {
                output.GetStringBuilder().Clear();
                GameScript.ProcessEvent("changescenery() " + screen);
                Player.Command("wait 1");
                Assert.Contains("analytics: director clear " + label + "\n", output.ToString());
                Assert.Contains("\nLayout_" + screen + "\n  clear_button_top\n", output.ToString());
                Assert.DoesNotContain("Layout_Title", output.ToString());

                Player.Command("tap clear_button_review");
                Player.Command("tap clear_button_more");
                Player.Command("tap clear_button_next");
                Player.Command("tap banner");
                Assert.Contains("url: market://details?id=" + com.dornetro.unityLibraries.LS.Globals.androidPackage + "\n", output.ToString());
                Assert.Contains("referrer=utm_source%3DDraculaEscVIP_" + label + "%26", output.ToString());
                Assert.Contains("url: http://moe.example/category.html?category=escape\n", output.ToString());
                Assert.Contains("referrer=utm_source%3DDraculaEscVIP_yoko%26", output.ToString());

                output.GetStringBuilder().Clear();
                Player.Command(screen == "ClearBad" ? "back" : "tap clear_button_top");
                Assert.Contains("\nLayout_Title\n", output.ToString());
                Assert.DoesNotContain("Layout_" + screen, output.ToString());
            }
        }
        finally
        {
            Console.SetOut(console);
            Directory.Delete(save, true);
        }
    }
}
