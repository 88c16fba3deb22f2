// Stand-in for the client of the game's point server, where hint coins are kept as points. The
// server is not reachable here, so this keeps each user's balance in the process, starting at 0.
// While the file that POINT_SERVER_DOWN names exists, every call fails as an unreachable server's would.
using System;
using System.Collections.Generic;
using System.IO;

public class LinkBlastPointServerUtils
{
	public enum PointUpResult
	{
		SUCCESS,
		FAILED,
	}

	static LinkBlastPointServerUtils instance;

	readonly Dictionary<string, int> balances = new Dictionary<string, int>();

	public static LinkBlastPointServerUtils GetInstance()
	{
		if (instance == null) instance = new LinkBlastPointServerUtils();
		return instance;
	}

	static bool Unreachable => File.Exists(Environment.GetEnvironmentVariable("POINT_SERVER_DOWN") ?? string.Empty);

	/// <summary>The user's balance, or -1 when the server can't be reached.</summary>
	public int GetPointByServer(string uuid)
	{
		if (Unreachable) return -1;
		balances.TryGetValue(uuid, out int points);
		return points;
	}

	public PointUpResult ServerPointUp(int points, string uuid)
	{
		if (Unreachable) return PointUpResult.FAILED;
		balances[uuid] = GetPointByServer(uuid) + points;
		return PointUpResult.SUCCESS;
	}

	/// <summary>Spends points; refused when the balance is short or the server can't be reached.</summary>
	public bool ServerPointUse(string uuid, int points, string[] tags)
	{
		if (Unreachable || GetPointByServer(uuid) < points) return false;
		balances[uuid] -= points;
		return true;
	}
}
