using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example program as a user does, fed commands on standard input.</summary>
static class Play
{
	/// <summary>Runs the example on a scene with the commands; returns what it printed.</summary>
	public static string Run(string scene, string commands, string data = null, string server = null)
	{
		ProcessStartInfo p = new ProcessStartInfo("dotnet", $"\"{typeof(Host).Assembly.Location}\" {scene}")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
		};
		p.Environment["WORDGAME_DATA"] = data ?? Folder();
		p.Environment["WORDGAME_SERVER_DATA"] = server ?? Path.Combine(Folder(), "players.json");
		using Process process = Process.Start(p);
		process.StandardInput.Write(commands.Replace(';', '\n') + "\n");
		process.StandardInput.Close();
		string output = process.StandardOutput.ReadToEnd(), errors = process.StandardError.ReadToEnd();
		process.WaitForExit();
		Assert.True(process.ExitCode == 0, output + errors);
		return output;
	}

	public static string Folder() => Directory.CreateTempSubdirectory("wordgame").FullName;

	/// <summary>The dump line of one object.</summary>
	public static string Line(string output, string path)
	{
		foreach (string line in output.Split('\n'))
		{
			if (line.StartsWith(path + " ")) return line;
		}
		return "";
	}

	/// <summary>Every dump line of one object, in the order printed.</summary>
	public static string[] All(string output, string path) => output.Split('\n').Where(l => l.StartsWith(path + " ")).ToArray();

	/// <summary>The engine afresh in this process, with its own data folder, for tests of the rules.</summary>
	public static void Fresh()
	{
		// The server that Host.Start starts in this process keeps its players in a file of the run's own.
		Environment.SetEnvironmentVariable("WORDGAME_SERVER_DATA", Environment.GetEnvironmentVariable("WORDGAME_SERVER_DATA") ?? Path.Combine(Folder(), "players.json"));
		EngineHost.DataFolder = Folder();
		EngineHost.Reset();
	}
}
