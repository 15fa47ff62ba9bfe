// Runs the start program (host/) as a child process, the way a player launches the game: a prefs
// file, a command script on standard input, and what it prints. One launch a process, since
// Config.Init may run only once a process.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

public static class HostRun
{
	// Prefs of a player who has seen the intro cartoon: the title comes at once.
	public const string Title = "PlayAppCnt\t1\n";

	static readonly string Dll = FindHost();

	// A new, empty prefs file in the temp folder.
	public static string NewPrefs()
	{
		string file = Path.Combine(Path.GetTempPath(), "jobs-" + Guid.NewGuid().ToString("N") + ".prefs");
		File.WriteAllText(file, string.Empty);
		return file;
	}

	// One launch: writes `prefs` into `file` (a new file if null; kept as it is if prefs is null),
	// feeds `script` and returns stdout and stderr. Fails on a timeout, a non-zero exit or an
	// exception the engine caught and printed.
	public static string Run(string script, string prefs = Title, string file = null, int seed = 1)
	{
		bool bOwn = file == null;
		file ??= NewPrefs();
		if (prefs != null)
		{
			File.WriteAllText(file, prefs);
		}
		string dotnet = Path.GetFileNameWithoutExtension(Environment.ProcessPath ?? string.Empty) == "dotnet" ? Environment.ProcessPath : "dotnet";
		ProcessStartInfo info = new ProcessStartInfo(dotnet)
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false,
			WorkingDirectory = Path.GetDirectoryName(Dll),
		};
		info.ArgumentList.Add(Dll);
		info.ArgumentList.Add(file);
		info.Environment["RANDOM_SEED"] = seed.ToString();
		using Process p = Process.Start(info);
		var stdout = p.StandardOutput.ReadToEndAsync();
		var stderr = p.StandardError.ReadToEndAsync();
		p.StandardInput.Write(script);
		p.StandardInput.Close();
		if (!p.WaitForExit(120000))
		{
			p.Kill(true);
			throw new TimeoutException("host did not quit:\n" + stdout.Result);
		}
		string output = stdout.Result + stderr.Result;
		if (bOwn)
		{
			File.Delete(file);
			File.Delete(file + ".googleplay");
		}
		if (p.ExitCode != 0 || output.Contains("[Exception]"))
		{
			throw new Exception("host failed (exit " + p.ExitCode + "):\n" + output);
		}
		return output;
	}

	// The lines each `show` printed, one block a show.
	public static string[] Shows(string output)
	{
		return Regex.Split(output, @"^> show\r?\n", RegexOptions.Multiline).Skip(1)
			.Select(s => Regex.Match(s, @"^(?:(?:label|sprite) .*\n)*", RegexOptions.Multiline).Value).ToArray();
	}

	// The text of the last `label PATH: ` or `sprite PATH: ` line, or null when none was printed.
	public static string Last(string output, string path)
	{
		MatchCollection m = Regex.Matches(output, "^(?:label|sprite) " + Regex.Escape(path) + ": (.*?)\r?$", RegexOptions.Multiline);
		return m.Count == 0 ? null : m[m.Count - 1].Groups[1].Value;
	}

	public static int LastInt(string output, string path)
	{
		return int.Parse(Last(output, path));
	}

	// host/bin/<this configuration>/net10.0/Host.dll, next to the tests when the build copied it.
	static string FindHost()
	{
		string dir = Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory);
		if (File.Exists(Path.Combine(dir, "Host.dll")) && File.Exists(Path.Combine(dir, "Host.runtimeconfig.json")))
		{
			return Path.Combine(dir, "Host.dll");
		}
		string config = Path.GetFileName(Path.GetDirectoryName(dir));
		for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
		{
			if (File.Exists(Path.Combine(d.FullName, "Game.slnx")))
			{
				return Path.Combine(d.FullName, "host", "bin", config, "net10.0", "Host.dll");
			}
		}
		throw new FileNotFoundException("Host.dll not found from " + dir);
	}
}
