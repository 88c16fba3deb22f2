using System.Diagnostics;
using System.Text;

namespace Game.Tests;

/// <summary>
/// The game as `dotnet run` starts it: its own process, on an empty save of its own, driven by the
/// player's commands on standard input.
/// </summary>
public sealed class GameProcess : IDisposable
{
    readonly Process process;
    readonly StringBuilder errors = new StringBuilder();
    readonly bool ownsSave;

    public string SaveDir { get; }

    string ServerDownFile => Path.Combine(SaveDir, "server-down");

    /// <summary>Takes the point server down, or brings it back, while the game runs.</summary>
    public bool ServerDown
    {
        set { if (value) File.WriteAllText(ServerDownFile, ""); else File.Delete(ServerDownFile); }
    }

    /// <summary>What the last command printed: its events, then the screen.</summary>
    public string Last { get; private set; }

    public GameProcess(string saveDir = null)
    {
        ownsSave = saveDir == null;
        SaveDir = saveDir ?? Directory.CreateTempSubdirectory("game-save").FullName;
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Game.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            StandardOutputEncoding = Encoding.UTF8,
        };
        start.Environment["GAME_SAVE_DIR"] = SaveDir;
        start.Environment["POINT_SERVER_DOWN"] = ServerDownFile;
        process = Process.Start(start);
        process.ErrorDataReceived += (_, e) => { lock (errors) errors.AppendLine(e.Data); };
        process.BeginErrorReadLine();
        Last = ReadScreen();
    }

    /// <summary>Runs one command and returns what it printed.</summary>
    public string Send(string command)
    {
        process.StandardInput.WriteLine(command);
        Last = ReadScreen();
        return Last;
    }

    public string Tap(string target) => Send("tap " + target);

    /// <summary>Pages through a dialogue with taps on the event area.</summary>
    public string Advance(int taps)
    {
        for (int i = 0; i < taps; i++) Tap("EventModeTapArea");
        return Last;
    }

    /// <summary>The names of the open layouts on the last screen.</summary>
    public string[] Layouts => Screen.Split('\n').Where(line => line.StartsWith("Layout_")).ToArray();

    /// <summary>The last screen without the events before it.</summary>
    public string Screen => Last.Substring(Math.Max(0, Last.IndexOf("\nLayout_") + 1));

    /// <summary>The bag slot that holds the item, from the item images on screen.</summary>
    public int SlotOf(int item)
    {
        for (int slot = 1; slot <= 5; slot++)
        {
            if (Screen.Contains($"ItemImage{slot} [item_{item}]")) return slot;
        }
        throw new InvalidOperationException($"item {item} is not in the bag:\n{Screen}");
    }

    public string Select(int item) => Tap("ItemArea" + SlotOf(item));

    /// <summary>Ends the input, waits for the game to end and returns what it wrote to stderr.</summary>
    public string Quit()
    {
        process.StandardInput.Close();
        process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        lock (errors) return errors.ToString();
    }

    public bool Exited => process.WaitForExit(5000);

    string ReadScreen()
    {
        var text = new StringBuilder();
        string line;
        while ((line = process.StandardOutput.ReadLine()) != null && line != "--")
        {
            text.Append(line).Append('\n');
        }
        return text.ToString();
    }

    public void Dispose()
    {
        if (!process.HasExited) process.Kill();
        process.Dispose();
        if (ownsSave) Directory.Delete(SaveDir, true);
    }
}
