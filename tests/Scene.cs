using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with no PlayerPrefs, no recorded events and its console captured, and its
/// objects are destroyed after it. The stand-in game server serves a folder of the tests' own.
/// </summary>
public abstract class Scene : IDisposable
{
	static readonly string serverFolder = Directory.CreateTempSubdirectory().FullName;

	readonly List<GameObject> objects = new List<GameObject>();
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();

	protected Scene()
	{
		File.Delete("PlayerPrefs.json");
		GameAnalytics.events.Clear();
		Console.SetOut(output);
	}

	static Scene()
	{
		foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "server")))
			File.Copy(file, Path.Combine(serverFolder, Path.GetFileName(file)));
		GameServer server = new GameServer(serverFolder);
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + server.port);
	}

	// Has the stand-in server answer with this content for the file, or with 404 when it is null.
	protected static void serve(string file, string content)
	{
		string path = Path.Combine(serverFolder, file);
		if (content == null)
			File.Delete(path);
		else
			File.WriteAllText(path, content);
	}

	protected string printed
	{
		get { return output.ToString(); }
	}

	protected GameObject newObject()
	{
		GameObject gameObject = new GameObject();
		objects.Add(gameObject);
		return gameObject;
	}

	protected static void runFrames(double seconds)
	{
		Stopwatch clock = Stopwatch.StartNew();
		do
		{
			MonoBehaviour.RunFrame();
			Thread.Sleep(50);
		}
		while (clock.Elapsed.TotalSeconds < seconds);
	}

	public void Dispose()
	{
		foreach (GameObject gameObject in objects)
			UnityEngine.Object.Destroy(gameObject);
		Console.SetOut(console);
	}
}
