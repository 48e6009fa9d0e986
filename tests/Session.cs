using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host as a player does, on a fresh data folder, and types commands.</summary>
public class Session
{
	public readonly string DataPath;
	public string Screen;

	public Session(string dataPath = null)
	{
		DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "table-tennis-tests", Guid.NewGuid().ToString("N"));
		Screen = Host.Start(DataPath);
	}

	public string Run(params string[] commands)
	{
		foreach (string command in commands) Screen = Host.Run(command);
		return Screen;
	}
}
