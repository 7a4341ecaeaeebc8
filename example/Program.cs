/*
 * Drives a console session of the game: Main reads standard input line by line, skips blank and
 * '#' lines, echoes each action and hands its words to Run, whose switch builds scenes, plays
 * frames and calls the game's services. The static fields carry state from one action to the next.
 * Actions that use services need 'game' first, which builds the scene and plays one frame; an
 * exception from any action is printed and the loop goes on.
 */
using System;
using System.Linq;
using System.Reflection;
using TordeRel;
using TordeRel.AdProvider;
using TordeRel.Replay;
using TordeRel.VideoSharing;
using UnityEngine;

// Plays Unity and the player: reads one action per line from standard input and prints what happens.
public static class Program
{
	/// <summary>
	/// The sharer that 'record' and 'status' use: set by 'sharers' or by 'game', whichever ran
	/// last.
	/// </summary>
	private static IVideoSharer videoSharer;

	/// <summary>
	/// Null until 'game'; 'level' and 'status' test it to know whether the game's services exist.
	/// </summary>
	private static GameObject vehicle;

	private static string[] adArguments;

	private static AdProviderImplementationBase adProvider;

	/// <summary>
	/// The arguments name the game scene's ad implementation: `supersonic APPKEY` or `ogury`.
	/// </summary>
	public static void Main(string[] args)
	{
		adArguments = args;
		AdProvider.OnRewardPlayer += reward => Console.WriteLine("game: reward " + reward.kind + " " + reward.credits + ", total " + reward.totalCredits);
		AdProvider.OnFullscreenAdNotAvailable += location => Console.WriteLine("game: fullscreen ad at " + location + " not available");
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
				// GetBaseException unwraps to the innermost exception, so a failure inside a
				// method called by reflection, as 'record' does, prints its own message rather
				// than the wrapper's.
				Console.WriteLine("error: " + exception.GetBaseException().Message);
			}
		}
	}

	private static void Run(string[] words)
	{
		// Everything after the action word, rejoined with single spaces: 'formats out dir' gives
		// 'out dir'.
		string argument = string.Join(" ", words.Skip(1));
		switch (words[0])
		{
			case "formats": Formats.Run(argument); break;
			// A count of zero or less plays no frame but still prints the time.
			case "frames": for (int i = int.Parse(words[1]); i > 0; i--) { Engine.PlayFrame(); } Console.WriteLine("time " + Time.time + " s"); break;
			case "gui": Engine.drawnControls.ForEach(Console.WriteLine); break;
			case "click": Engine.Click(argument); break;
			case "sharers": BuildSharerScene(words.Skip(1).ToArray()); break;
			// 'record share' calls ShowSharingInterface; any other word w looks up a public
			// instance method named w plus Recording, ignoring case, so 'record start' finds
			// StartRecording. A word with no such method leaves GetMethod null and the Invoke
			// throws, which Main prints.
			case "record": typeof(IVideoSharer).GetMethod(words[1] == "share" ? "ShowSharingInterface" : words[1] + "Recording", BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase).Invoke(videoSharer, null); break;
			// The binding is registered only by the start, so it is set only once 'game' has made
			// the vehicle; OnLevelWasLoaded is broadcast with the level index either way.
			case "level": if (vehicle != null) { ServiceRegistry.Get<IBinding<Level>>().Data = new Level { levelPackage = new LevelPackage { index = int.Parse(words[1]) }, index = int.Parse(words[2]) }; } Engine.Broadcast("OnLevelWasLoaded", int.Parse(words[2])); break;
			case "game": BuildGameScene(); break;
			case "state": ServiceRegistry.Get<LevelStateMachine>().ChangeState(Enum.Parse<LevelState>(argument, true)); break;
			case "points": ServiceRegistry.Get<Scoring>().Add(int.Parse(argument)); Console.WriteLine("score " + ServiceRegistry.Get<Scoring>().totalScore); break;
			case "move": vehicle.transform.position = new Vector3(float.Parse(words[1]), float.Parse(words[2]), float.Parse(words[3])); break;
			case "where": Console.WriteLine("vehicle at " + vehicle.transform.position); break;
			case "autorecord": ServiceRegistry.Get<Options>().isAutomaticVideoRecordingEnabled.value = argument == "on"; break;
			case "share": ServiceRegistry.Get<VideoSharing>().Share(); break;
			case "load": ServiceRegistry.Get<ReplaySavegameStorage>().folder = words[1]; ServiceRegistry.Get<ReplaySavegameLoader>().Load(words[2]); break;
			case "offerwall": adProvider.ShowOfferwall(); break;
			case "owe": Supersonic.Agent.OweCredits(int.Parse(argument)); break;
			case "fullscreen": adProvider.ShowFullscreenAd(argument); break;
			case "application": Engine.Broadcast("OnApplicationPause", argument == "pause"); break;
			case "windows": new GameObject("Windows").AddComponent<WindowsVideoSharer>().replayPath = argument; new GameObject("Button").AddComponent<WindowsOpenExplorerButton>(); break;
			case "press": GameObject.Find(argument).SendMessage("OnMouseUpAsButton"); break;
			case "status": if (vehicle != null) { VideoSharing videoSharing = ServiceRegistry.Get<VideoSharing>(); Console.WriteLine("video of this run " + videoSharing.hasVideoOfCurrentRun + ", recording replay video " + videoSharing.isRecordingReplayVideo + ", duration " + videoSharing.recordingDuration + " s"); } Console.WriteLine("recording " + videoSharer.isRecording + ", paused " + videoSharer.isPaused + ", has recording " + videoSharer.hasRecording + ", supported " + videoSharer.isSupportedPlatform + ", enabled " + videoSharer.isRecordingEnabled); break;
			default: Console.WriteLine("unknown action: " + words[0]); break;
		}
	}

	/// <summary>
	/// The sharers named, in that order (everyplay=BLACKLIST,ENTRIES or dummy), then the selector and VideoSharer.
	/// </summary>
	private static void BuildSharerScene(string[] sharers)
	{
		GameObject gameObject = new GameObject("Sharers");
		// Components go on in the order named; 'everyplay=A,B' blacklists A and B, and any name
		// not starting with everyplay adds a dummy sharer.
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
		// The selector and VideoSharer are added after every sharer.
		gameObject.AddComponent<FirstSupportedVideoSharerSelector>();
		videoSharer = gameObject.AddComponent<VideoSharer>();
		Watch(videoSharer);
	}

	/// <summary>
	/// The game scene: the vehicle, and the start's GameObject; with the ad implementation named
	/// on the command line; one frame lets the services initialize.
	/// </summary>
	private static void BuildGameScene()
	{
		vehicle = new GameObject("Vehicle");
		GameObject application = new GameObject("Application");
		// The ad implementation goes on before the start, whose AwakeEx calls Init on each
		// AdProviderImplementationBase on this object, so it is there to be found.
		if (adArguments.Length > 0 && adArguments[0] == "supersonic")
		{
			AdProviderImplementation_Supersonic supersonic = application.AddComponent<AdProviderImplementation_Supersonic>();
			supersonic.appKey = adArguments[1];
			supersonic.useOfferwall = true;
			supersonic.useInterstitials = true;
		}
		else if (adArguments.Length > 0 && adArguments[0] == "ogury")
		{
			application.AddComponent<AdProviderImplementation_Ogury>();
		}
		application.AddComponent<BridgeConstructorApplication>();
		// Null when the command line names no ad implementation; 'offerwall' and 'fullscreen' then
		// throw.
		adProvider = application.GetComponent<AdProviderImplementationBase>();
		// The vehicle joins the objects that each drive run records.
		ServiceRegistry.Get<ReplayRecording>().recordedObjects.Add(vehicle);
		videoSharer = ServiceRegistry.Get<IVideoSharer>();
		Watch(videoSharer);
		Engine.PlayFrame();
	}

	private static void Watch(IVideoSharer sharer)
	{
		sharer.RecordingEnabled += isEnabled => Console.WriteLine("VideoSharer: RecordingEnabled " + isEnabled);
		sharer.RecordingStarted += () => Console.WriteLine("VideoSharer: RecordingStarted");
		sharer.RecordingStopped += () => Console.WriteLine("VideoSharer: RecordingStopped");
		sharer.UploadCompleted += () => Console.WriteLine("VideoSharer: UploadCompleted");
	}
}
