// The ranking server for the ranking tests: dynalite started on 127.0.0.1 at a free port (server/start.js), stopped by its pid.
using System;
using System.Diagnostics;
using System.IO;

public sealed class RankingServer : IDisposable
{
	readonly Process process;
	public readonly string url;

	public RankingServer()
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "HeroOrDead.sln"))) dir = Path.GetDirectoryName(dir);
		process = Process.Start(new ProcessStartInfo("node", "start.js 0") {
			WorkingDirectory = Path.Combine(dir, "server"), RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false });
		string line = process.StandardOutput.ReadLine() ?? throw new Exception("ranking server: " + process.StandardError.ReadToEnd());
		url = line.Substring(line.IndexOf("http://", StringComparison.Ordinal));
	}

	public void Dispose()
	{
		if (!process.HasExited) process.Kill();
		process.Dispose();
	}
}
