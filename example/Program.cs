using System;
using System.Linq;
using System.Reflection;
using TordeRel.VideoSharing;
using UnityEngine;

// Plays Unity and the player: reads one action per line from standard input and prints what happens.
public static class Program
{
	private static IVideoSharer videoSharer;

	public static void Main(string[] args)
	{
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
			{
				continue;
			}
			Console.WriteLine("> " + line.Trim());
			try
			{
				Run(words);
			}
			catch (Exception exception)
			{
				Console.WriteLine("error: " + exception.Message);
			}
		}
	}

	private static void Run(string[] words)
	{
		string argument = string.Join(" ", words.Skip(1));
		switch (words[0])
		{
			case "formats": Formats.Run(argument); break;
			case "frames": for (int i = int.Parse(words[1]); i > 0; i--) { Engine.PlayFrame(); } Console.WriteLine("time " + Time.time + " s"); break;
			case "gui": Engine.drawnControls.ForEach(Console.WriteLine); break;
			case "click": Engine.Click(argument); break;
			case "sharers": BuildSharerScene(words.Skip(1).ToArray()); break;
			case "record": typeof(IVideoSharer).GetMethod(words[1] == "share" ? "ShowSharingInterface" : words[1] + "Recording", BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase).Invoke(videoSharer, null); break;
			case "level": Engine.Broadcast("OnLevelWasLoaded", int.Parse(words[2])); break;
			case "windows": new GameObject("Windows").AddComponent<WindowsVideoSharer>().replayPath = argument; new GameObject("Button").AddComponent<WindowsOpenExplorerButton>(); break;
			case "press": GameObject.Find(argument).SendMessage("OnMouseUpAsButton"); break;
			case "status": Console.WriteLine("recording " + videoSharer.isRecording + ", paused " + videoSharer.isPaused + ", has recording " + videoSharer.hasRecording + ", supported " + videoSharer.isSupportedPlatform + ", enabled " + videoSharer.isRecordingEnabled); break;
			default: Console.WriteLine("unknown action: " + words[0]); break;
		}
	}

	/// <summary>
	/// The sharers named, in that order (everyplay=BLACKLIST,ENTRIES or dummy), then the selector and VideoSharer.
	/// </summary>
	private static void BuildSharerScene(string[] sharers)
	{
		GameObject gameObject = new GameObject("Sharers");
		foreach (string sharer in sharers)
		{
			if (sharer.StartsWith("everyplay"))
			{
				// The blacklist is a serialized field, set as Unity's inspector would.
				typeof(EveryplayVideoSharer).GetField("blacklistedDevices", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(gameObject.AddComponent<EveryplayVideoSharer>(), sharer.Split('=').Skip(1).DefaultIfEmpty("").First().Split(','));
			}
			else
			{
				gameObject.AddComponent<DummyVideoSharer>();
			}
		}
		gameObject.AddComponent<FirstSupportedVideoSharerSelector>();
		videoSharer = gameObject.AddComponent<VideoSharer>();
		Watch(videoSharer);
	}

	private static void Watch(IVideoSharer sharer)
	{
		sharer.RecordingEnabled += isEnabled => Console.WriteLine("VideoSharer: RecordingEnabled " + isEnabled);
		sharer.RecordingStarted += () => Console.WriteLine("VideoSharer: RecordingStarted");
		sharer.RecordingStopped += () => Console.WriteLine("VideoSharer: RecordingStopped");
		sharer.UploadCompleted += () => Console.WriteLine("VideoSharer: UploadCompleted");
	}
}
