/*
 * Base for the game tests. The constructor starts a GameServer, points URL_PHP at it, sends
 * persistent data to a fresh temporary folder and starts the game; Dispose undoes each step and
 * resets the engine. The static helpers pass command lines to Game.Run and look up scene objects
 * by path for assertions.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test: its own game server on a loopback port, its own data folder, a new game at the Login level.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly GameServer server = new GameServer();
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		// Invariant culture fixes number formatting, so float texts such as 0.5450981 compare
		// alike on any machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Application.persistentDataPath = dataPath;
		Environment.SetEnvironmentVariable("URL_PHP", server.Start());
		Game.Start();
	}

	public void Dispose()
	{
		server.Stop();
		Environment.SetEnvironmentVariable("URL_PHP", null);
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
		Engine.Reset();
	}

	protected static void Run(params string[] pLines)
	{
		foreach (string tLine in pLines) Game.Run(tLine);
	}

	/// <summary>What the game prints while the commands run.</summary>
	protected static string Output(params string[] pLines)
	{
		TextWriter tConsole = Console.Out;
		StringWriter tOutput = new StringWriter();
		// Console.Out is swapped only while the commands run and restored in finally, even when a
		// command throws.
		Console.SetOut(tOutput);
		try { Run(pLines); }
		finally { Console.SetOut(tConsole); }
		return tOutput.ToString();
	}

	protected static T Get<T>(string pPath) { return Engine.Find(pPath, true).GetComponent<T>(); }

	protected static string TextOf(string pPath) { return Get<UnityEngine.UI.Text>(pPath).text; }

	/// <summary>
	/// Panels count as hidden when scaled to zero, not when deactivated.
	/// </summary>
	protected static bool IsShown(string pPath) { return Engine.Find(pPath, true).transform.localScale != Vector3.zero; }

	protected static void Login(string pUser = "alice", string pPassword = "secret")
	{
		Run("type PanelLogin/UIInputFieldUsername " + pUser, "type PanelLogin/UIInputFieldPassword " + pPassword, "click PanelLogin/UIButtonConnection", "wait 2");
	}

	protected static void EnterMap(string pMap = "CountrysideMap")
	{
		Login();
		Run("click PanelWorldMap/" + pMap, "wait 1");
	}
}
