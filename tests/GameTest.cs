// Each test runs a job through the game's own classes as the host joins them: it loads the scene,
// sends the commands a player would type to the host, advances frames and checks the result.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string prefsPath = Path.Combine(Path.GetTempPath(), "hod-" + Guid.NewGuid().ToString("N") + ".prefs");

	/// <summary>Saved state from an earlier run (key, value) written before the scene loads.</summary>
	protected void Saved(params (string key, object value)[] values)
	{
		Engine.Reset(prefsPath);
		foreach (var (key, value) in values) {
			if (value is int i) PlayerPrefs.SetInt(key, i);
			else if (value is float f) PlayerPrefs.SetFloat(key, f);
			else PlayerPrefs.SetString(key, value.ToString());
		}
		PlayerPrefs.Save();
	}

	/// <summary>Starts the game as the host does.</summary>
	protected void Start(string rankingUrl = null)
	{
		Engine.echoLog = false;
		Engine.output = null;
		Scene.Load(prefsPath, rankingUrl);
	}

	/// <summary>Runs host command lines; each must run (the host prints nothing back for a good line).</summary>
	protected void Do(params string[] lines)
	{
		foreach (var line in lines) {
			string result = Commands.Run(line);
			Assert.True(result.Length == 0 || line.Trim() == "screen", line + ": " + result);
		}
	}

	protected string Screen() => Commands.Screen();

	/// <summary>What the prefs file holds now (as the game saved it).</summary>
	protected string SavedText() => File.Exists(prefsPath) ? File.ReadAllText(prefsPath) : "";

	protected void NoErrors() => Assert.Empty(Engine.Errors);

	public virtual void Dispose()
	{
		if (File.Exists(prefsPath)) File.Delete(prefsPath);
	}
}
