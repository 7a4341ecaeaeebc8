/*
 * Tests for the video sharer components. The combined VideoSharer passes calls and events through
 * to whichever sharer a FirstSupportedVideoSharerSelector on the same object picks, and it picks
 * again each time it is re-enabled. The Everyplay sharer is tested through its state flags and its
 * blacklist of device prefixes. The dummy sharer is tested through the panel it draws. The Windows
 * explorer button is tested through the command it logs. Private fields are set by reflection so
 * each test can force a sharer to count as supported or unsupported.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using TordeRel.VideoSharing;
using UnityEngine;
using Xunit;

public class VideoSharerTests : SceneTest
{
	/// <summary>
	/// Writes the private blacklist array directly, so the test controls which devices count as
	/// unsupported without any configuration.
	/// </summary>
	private static void SetBlacklist(EveryplayVideoSharer sharer, params string[] entries)
	{
		typeof(EveryplayVideoSharer).GetField("blacklistedDevices", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(sharer, entries);
	}

	[Fact]
	public void VideoSharerForwardsToTheSelectedSharerAndSelectsAgainOnEnable()
	{
		GameObject gameObject = new GameObject("Sharers");
		EveryplayVideoSharer everyplay = gameObject.AddComponent<EveryplayVideoSharer>();
		// Blacklisting this machine makes the Everyplay sharer unsupported, so the selector falls
		// through to the dummy; the asserts below show the dummy really receives the recording.
		SetBlacklist(everyplay, Environment.MachineName);
		DummyVideoSharer dummy = gameObject.AddComponent<DummyVideoSharer>();
		gameObject.AddComponent<FirstSupportedVideoSharerSelector>();
		VideoSharer videoSharer = gameObject.AddComponent<VideoSharer>();
		IVideoSharer sharer = videoSharer;
		List<string> events = new List<string>();
		sharer.RecordingStarted += () => events.Add("started");
		sharer.RecordingStopped += () => events.Add("stopped");
		sharer.UploadCompleted += () => events.Add("uploaded");
		int changes = 0;
		sharer.Changed += changed => changes++;

		// The first level load must not raise any recording event.
		gameObject.SendMessage("OnLevelWasLoaded", 1);
		Assert.Empty(events);
		sharer.StartRecording();
		Assert.True(sharer.isRecording);
		Assert.True(((IVideoSharer)dummy).isRecording);
		// Loading another level stops the running recording on the selected sharer, which adds
		// "stopped" to the events.
		gameObject.SendMessage("OnLevelWasLoaded", 2);
		Assert.False(((IVideoSharer)dummy).isRecording);
		sharer.ShowSharingInterface();
		// Clicking Share on the dummy's panel is what produces the "uploaded" event one frame
		// later.
		Engine.Click("Share");
		Frames(1);
		Assert.Equal(new[] { "started", "stopped", "uploaded" }, events);
		Assert.Equal(6, changes);

		// Disabling, destroying the dummy and re-enabling forces a fresh selection; the log then
		// shows the Everyplay sharer handling the next recording.
		videoSharer.enabled = false;
		UnityEngine.Object.Destroy(dummy);
		videoSharer.enabled = true;
		sharer.StartRecording();
		Assert.Contains("Everyplay: recording started", log.ToString());
	}

	[Fact]
	public void EveryplaySharerFollowsEveryplaysEvents()
	{
		IVideoSharer sharer = new GameObject("Sharer").AddComponent<EveryplayVideoSharer>();
		int uploads = 0;
		sharer.UploadCompleted += () => uploads++;

		Assert.True(sharer.isSupportedPlatform);
		Assert.True(sharer.isRecordingEnabled);
		sharer.StartRecording();
		Assert.True(sharer.isRecording && sharer.hasRecording);
		sharer.PauseRecording();
		Assert.True(sharer.isPaused);
		// Starting while paused resumes the same recording instead of starting a new one, as the
		// "resumed" log line shows.
		sharer.StartRecording();
		Assert.Contains("Everyplay: recording resumed", log.ToString());
		Assert.True(sharer.isRecording);
		sharer.StopRecording();
		Assert.True(sharer.isStopped && sharer.hasRecording);
		sharer.StartRecording();
		sharer.PauseRecording();
		// Metadata set on the sharer is expected to land in Everyplay.metadata unchanged.
		sharer.SetMetadata(new Dictionary<string, object> { { "Score", 5 } });
		Assert.Equal(5, Everyplay.metadata["Score"]);
		// Opening the sharing interface here counts as one upload and leaves the sharer stopped
		// with no recording.
		sharer.ShowSharingInterface();
		Assert.True(sharer.isStopped);
		Assert.False(sharer.hasRecording);
		Assert.Equal(1, uploads);
	}

	[Fact]
	public void EveryplayBlacklistMatchesModelPrefixesAndSkipsEmptyEntries()
	{
		EveryplayVideoSharer listed = new GameObject("Listed").AddComponent<EveryplayVideoSharer>();
		// The empty and null entries must be skipped, while a one-character prefix of the machine
		// name still matches, so this sharer is unsupported.
		SetBlacklist(listed, "", null, Environment.MachineName.Substring(0, 1));
		EveryplayVideoSharer other = new GameObject("Other").AddComponent<EveryplayVideoSharer>();
		// The machine name plus a suffix is longer than the name itself, so it is not a prefix of
		// it and this sharer stays supported.
		SetBlacklist(other, "", Environment.MachineName + "-other");

		Assert.False(((IVideoSharer)listed).isSupportedPlatform);
		// Asked a second time to check that a repeated query gives the same answer.
		Assert.False(((IVideoSharer)listed).isSupportedPlatform);
		Assert.True(((IVideoSharer)other).isSupportedPlatform);
	}

	[Fact]
	public void DummySharerShowsItsPanelUntilShareOrClose()
	{
		IVideoSharer sharer = new GameObject("Dummy").AddComponent<DummyVideoSharer>();
		int uploads = 0;
		sharer.UploadCompleted += () => uploads++;
		sharer.StartRecording();
		sharer.StopRecording();
		Assert.True(sharer.isStopped && sharer.hasRecording);

		sharer.ShowSharingInterface();
		Frames(1);
		// The panel lists a title, one checkbox per state flag ("[x]" when true), then the Close
		// and Share buttons in this order.
		Assert.Equal(new[] { "[Dummy Video Sharer]", "[x] hasRecording", "[x] isRecordingEnabled", "[x] isSupportedPlatform", "[ ] isRecording", "<Close>", "<Share>" }, Engine.drawnControls);
		Engine.Click("Share");
		// Two frames let the click take effect and the panel disappear; exactly one upload
		// follows.
		Frames(2);
		Assert.Equal(1, uploads);
		Assert.Empty(Engine.drawnControls);

		sharer.ShowSharingInterface();
		// Close hides the panel without counting an upload.
		Engine.Click("Close");
		Frames(2);
		Assert.Empty(Engine.drawnControls);
		Assert.Equal(1, uploads);
	}

	[Fact]
	public void WindowsButtonOpensExplorerWithTheReplaySelected()
	{
		// Puts the stubs folder first on PATH, so an explorer.exe started by the button is looked
		// up there before any system copy.
		Environment.SetEnvironmentVariable("PATH", Path.GetFullPath("../../../../stubs") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
		// The path has forward slashes and embedded quotes; the expected command turns the slashes
		// into backslashes, drops the inner quotes and wraps the whole path in one pair of quotes
		// after "/select,".
		new GameObject("Sharer").AddComponent<WindowsVideoSharer>().replayPath = "C:/Replays/\"best\" run.mp4";
		GameObject button = new GameObject("Button");
		button.AddComponent<WindowsOpenExplorerButton>();

		button.SendMessage("OnMouseUpAsButton");
		Assert.Contains("Try to open: explorer.exe /select,\"C:\\Replays\\best run.mp4\"", log.ToString());
	}
}
