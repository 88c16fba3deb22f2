using System.Text.RegularExpressions;

namespace Game.Tests;

/// <summary>
/// Plays a route file of tests/ through the player, in walkthrough.md's words: `tap Room2Detail4
/// panel2 x9` taps Layout_Room2_Detail4/panel2 nine times, `advance N` taps the event area N times,
/// `select N` taps the slot of item N, `back`, `left` and `right` tap the arrows, and
/// `expect [not] TEXT` checks the screen. A `## name` line starts a section.
/// </summary>
static class Route
{
    static readonly Regex Action = new Regex(@"^(?:tap (\w+) (\w+)(?: x(\d+))?|advance (\d+)|(back|left|right))$");
    static readonly Dictionary<string, string> Arrows = new()
    {
        ["back"] = "BackToRoomArrow", ["left"] = "RoomChangeArrowLeft", ["right"] = "RoomChangeArrowRight",
    };

    public static void Play(GameProcess game, string file, string section = null)
    {
        bool on = section == null;
        foreach (string line in File.ReadLines(Path.Combine(AppContext.BaseDirectory, file)))
        {
            if (section != null && line.StartsWith("## ")) on = line == "## " + section;
            if (!on || line == "" || line.StartsWith('#')) continue;
            string at = $"{file}: {line}\n";
            if (line.StartsWith("expect not "))
            {
                Assert.False(game.Screen.Contains(line[11..]), at + game.Screen);
            }
            else if (line.StartsWith("expect "))
            {
                Assert.True(game.Screen.Contains(line[7..]), at + game.Screen);
            }
            else if (line.StartsWith("select "))
            {
                game.Select(int.Parse(line[7..]));
            }
            else
            {
                Match m = Action.Match(line);
                Assert.True(m.Success, "unknown route line " + at);
                string target = m.Groups[1].Success ? Layout(m.Groups[1].Value) + "/" + m.Groups[2]
                    : m.Groups[4].Success ? "EventModeTapArea" : Arrows[m.Groups[5].Value];
                int times = int.Parse(m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Success ? m.Groups[4].Value : "1");
                for (int i = 0; i < times; i++)
                {
                    game.Tap(target);
                    Assert.False(game.Last.Contains("nothing is there") || game.Last.Contains("more than one"), at + game.Last);
                }
            }
        }
    }

    /// <summary>Room2Detail4 is Layout_Room2_Detail4.</summary>
    public static string Layout(string name) => "Layout_" + Regex.Replace(name, @"(\d)Detail", "$1_Detail");
}
