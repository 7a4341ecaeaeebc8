/*
 * Tests for the video-sharing flow in a full game scene. A run in Drive is recorded, and that
 * recording is stopped when the level leaves Drive. Share either shares the existing video with
 * the level, score, time and date as metadata, or first records a video of the replay. Pausing the
 * application pauses the recording. A loaded replay savegame supplies the metadata for sharing and
 * marks the run's own video as no longer current. Most tests build the scene through StartGame and
 * then drive it frame by frame through the LevelStateMachine. Two tests check the transition
 * actions and the ReplayPlayer on their own.
 */
using System;
using System.IO;
using System.Reflection;
using ProtoBuf;
using ProtoBuf.UnityDataTypes;
using TordeRel;
using TordeRel.Replay;
using TordeRel.Replay.TordeRelReplay;
using TordeRel.Replay.TordeRelReplay.Serialization;
using TordeRel.VideoSharing;
using UnityEngine;
using Xunit;

public class VideoSharingTests : SceneTest
{
	private GameObject vehicle;

	private VideoSharing videoSharing;

	private LevelStateMachine levelStateMachine;

	private IVideoSharer videoSharer;

	/// <summary>The game scene as the example builds it, with level 2-5 picked.</summary>
	private void StartGame()
	{
		// The vehicle is registered for replay recording, so later tests can check where replays
		// place it.
		vehicle = new GameObject("Vehicle");
		new GameObject("Application").AddComponent<BridgeConstructorApplication>();
		ServiceRegistry.Get<ReplayRecording>().recordedObjects.Add(vehicle);
		// Package index 2 and level index 5 become the "2-5" level name seen in the metadata.
		ServiceRegistry.Get<IBinding<Level>>().Data = new Level { levelPackage = new LevelPackage { index = 2 }, index = 5 };
		// One frame lets the application set up its services before they are looked up.
		Frames(1);
		videoSharing = ServiceRegistry.Get<VideoSharing>();
		levelStateMachine = ServiceRegistry.Get<LevelStateMachine>();
		videoSharer = ServiceRegistry.Get<IVideoSharer>();
		Assert.True(videoSharing.isInitialized);
	}

	[Fact]
	public void DriveRunIsRecordedFromTheNextFrameUntilTheLevelLeavesDrive()
	{
		StartGame();
		levelStateMachine.ChangeState(LevelState.Drive);
		// Recording does not begin on the state change itself but on the next frame.
		Assert.False(videoSharer.isRecording);
		Frames(1);
		Assert.True(videoSharer.isRecording && videoSharing.hasVideoOfCurrentRun);
		Frames(3);
		levelStateMachine.ChangeState(LevelState.Build);
		Assert.True(videoSharer.isStopped);
		// The recording ran for four frames in total (one, then three), which the sharing service
		// reports as 0.5 seconds.
		Assert.Equal(0.5f, videoSharing.recordingDuration);

		// With automatic recording off, the next Drive run leaves the sharer stopped and has no
		// video of its own.
		ServiceRegistry.Get<Options>().isAutomaticVideoRecordingEnabled.value = false;
		levelStateMachine.ChangeState(LevelState.Drive);
		Frames(2);
		Assert.True(videoSharer.isStopped);
		Assert.False(videoSharing.hasVideoOfCurrentRun);
	}

	[Fact]
	public void ShareWithAVideoOfThisRunSetsItsMetadataAndTracksTheUpload()
	{
		StartGame();
		levelStateMachine.ChangeState(LevelState.Drive);
		Frames(1);
		ServiceRegistry.Get<Scoring>().Add(300);
		Frames(3);
		levelStateMachine.ChangeState(LevelState.LevelFinish);
		// Subtracting one second allows the Date string to keep whole seconds only, so the parsed
		// value can fall just before the current time.
		DateTime before = DateTime.Now.AddSeconds(-1);
		videoSharing.Share();

		// The metadata comes from the picked level, the added score and the recorded duration.
		Assert.Equal("2-5", Everyplay.metadata["Level"]);
		Assert.Equal(300, Everyplay.metadata["Score"]);
		Assert.Equal(0.5f, Everyplay.metadata["Time"]);
		Assert.InRange(DateTime.Parse((string)Everyplay.metadata["Date"]), before, DateTime.Now);
		Assert.Contains("Everyplay: sharing modal", log.ToString());
		// A finished upload is also reported to the stunts tracker, together with the level name.
		Assert.Contains("StuntsTracker: VideoUploadCompleted, level 2-5", log.ToString());
	}

	[Fact]
	public void ShareWithoutAVideoRecordsTheReplayAndSharesASecondAfterItsEnd()
	{
		StartGame();
		ServiceRegistry.Get<Options>().isAutomaticVideoRecordingEnabled.value = false;
		levelStateMachine.ChangeState(LevelState.Drive);
		// Positions set during the run are recorded frame by frame: x is 4 for two frames, then 8
		// for two frames.
		vehicle.transform.position = new Vector3(4f, 0f, 0f);
		Frames(2);
		vehicle.transform.position = new Vector3(8f, 1f, 0f);
		Frames(2);
		levelStateMachine.ChangeState(LevelState.LevelFinish);
		videoSharing.Share();

		// Share without a video starts playing the replay and recording it, which puts the vehicle
		// back at its first recorded position, x = 0.
		Assert.True(videoSharing.isRecordingReplayVideo && videoSharer.isRecording);
		Assert.Equal(0f, vehicle.transform.position.x);
		Frames(2);
		Assert.Equal(4f, vehicle.transform.position.x);
		Frames(2);
		Assert.Equal(8f, vehicle.transform.position.x);
		// The replay lasts four frames; seven more frames still show no sharing modal and the
		// eighth shows it, which is the one-second wait after the end.
		Frames(7);
		Assert.DoesNotContain("Everyplay: sharing modal", log.ToString());
		Frames(1);
		Assert.True(videoSharer.isStopped && videoSharing.hasVideoOfCurrentRun);
		Assert.Contains("Everyplay: sharing modal", log.ToString());

		levelStateMachine.ChangeState(LevelState.Replay);
		// Sharing in Replay starts a replay recording, and leaving for Build must cancel it and
		// stop the sharer.
		videoSharing.Share();
		levelStateMachine.ChangeState(LevelState.Build);
		Assert.False(videoSharing.isRecordingReplayVideo);
		Assert.True(videoSharer.isStopped);
	}

	[Fact]
	public void LoadedReplayGivesItsScoreAndDateAndMakesTheRunsVideoStale()
	{
		string folder = Path.Combine(Path.GetTempPath(), "replays-" + Guid.NewGuid());
		Directory.CreateDirectory(folder);
		// A one-keyframe track that puts the vehicle at x = 7 at the replay's end time of 0.5
		// seconds.
		GameObjectTrack track = new GameObjectTrack("Vehicle", InstanceType.Level) { firstKey = 0f, lastKey = 0.5f };
		track.transform.positionKeyframes.Add(new StuntsPositionKeyframe { time = 0.5f, value = new float3 { x = 7f } });
		DateTime written = new DateTime(2026, 3, 4, 5, 6, 7, DateTimeKind.Utc);
		using (Stream stream = File.Create(Path.Combine(folder, "best.replay")))
		{
			// The file holds three length-prefixed messages in this order: header, savegame (id,
			// score, write time), replay.
			Serializer.SerializeWithLengthPrefix(stream, new ReplayHeader(), PrefixStyle.Base128);
			Serializer.SerializeWithLengthPrefix(stream, new SerializedReplaySavegame { id = "best", score = 999, lastWriteTimeTicks = written.Ticks }, PrefixStyle.Base128);
			Serializer.SerializeWithLengthPrefix(stream, new Replay(new System.Collections.Generic.List<GameObjectTrack> { track }, 0.5f), PrefixStyle.Base128);
		}
		StartGame();
		levelStateMachine.ChangeState(LevelState.Drive);
		Frames(2);
		ServiceRegistry.Get<ReplaySavegameStorage>().folder = folder;
		// Loading an id with no file leaves the current run's video valid.
		ServiceRegistry.Get<ReplaySavegameLoader>().Load("missing");
		Assert.True(videoSharing.hasVideoOfCurrentRun);
		// Loading a real replay makes the run's video stale, so Share will have to record the
		// replay.
		ServiceRegistry.Get<ReplaySavegameLoader>().Load("best");
		Assert.False(videoSharing.hasVideoOfCurrentRun);

		levelStateMachine.ChangeState(LevelState.LevelFinish);
		videoSharing.Share();
		// Thirteen frames cover the replay, the one-second wait and the share; the vehicle ends at
		// the replay's last position.
		Frames(13);
		Assert.Equal(7f, vehicle.transform.position.x);
		Assert.Equal(999, Everyplay.metadata["Score"]);
		// The Date comes from the savegame's write time, converted to local time and formatted
		// with the default DateTime.ToString.
		Assert.Equal(written.ToLocalTime().ToString(), Everyplay.metadata["Date"]);
		Directory.Delete(folder, true);
	}

	[Fact]
	public void ApplicationPausePausesTheRecordingAndResumeResumesIt()
	{
		StartGame();
		levelStateMachine.ChangeState(LevelState.Drive);
		Frames(1);
		// Engine.Broadcast reaches the scene's components the way a real application pause would.
		Engine.Broadcast("OnApplicationPause", true);
		Assert.True(videoSharer.isPaused);
		Engine.Broadcast("OnApplicationPause", false);
		Assert.True(videoSharer.isRecording);
	}

	[Fact]
	public void GuardsKeepOneRecordingAndShareNothingOnAnUnsupportedSharer()
	{
		StartGame();
		levelStateMachine.ChangeState(LevelState.Drive);
		Frames(2);
		// Calling the run's private start handler a second time imitates a duplicate start while a
		// recording is already running.
		typeof(DriveModeRun).GetMethod("OnStarted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ServiceRegistry.Get<DriveModeRun>(), null);
		Assert.True(videoSharing.hasVideoOfCurrentRun);
		Frames(2);
		levelStateMachine.ChangeState(LevelState.Build);
		Assert.Equal(0.5f, videoSharing.recordingDuration);
		// Splitting on the log line gives two parts, so "recording started" was logged exactly
		// once; the 0.5-second duration confirms the second start did not restart the recording.
		Assert.Equal(2, log.ToString().Split("Everyplay: recording started").Length);

		// The scene's sharer is swapped for an unsupported one.
		GameObject sharers = GameObject.Find("VideoSharer");
		// The VideoSharer is disabled while the sharers are swapped and enabled afterwards, so it
		// selects again from the dummy, which is marked unsupported through its private field.
		sharers.GetComponent<VideoSharer>().enabled = false;
		UnityEngine.Object.Destroy(sharers.GetComponent<EveryplayVideoSharer>());
		DummyVideoSharer dummy = sharers.AddComponent<DummyVideoSharer>();
		typeof(DummyVideoSharer).GetField("isSupportedPlatform", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dummy, false);
		sharers.GetComponent<VideoSharer>().enabled = true;
		levelStateMachine.ChangeState(LevelState.LevelFinish);
		// With an unsupported sharer, Share must neither draw a panel nor start a replay
		// recording, even after 30 frames.
		videoSharing.Share();
		Frames(30);
		Assert.Empty(Engine.drawnControls);
		Assert.False(videoSharing.isRecordingReplayVideo);
	}

	[Fact]
	public void TransitionActionsRunByPriorityAndRemoveTakesEveryTransitionOfAnAction()
	{
		LevelStateMachine machine = new GameObject("Level").AddComponent<LevelStateMachine>();
		string order = "";
		Action late = () => order += "late ";
		// The action "late" is added to two transitions, Build to Drive and Drive to Drive.
		machine.Add(new LevelStateMachineTransitionAction(LevelState.Build, LevelState.Drive, late, 5));
		// Priority -5 runs before priority 5, and machine.state still reads Build while the
		// actions run, so the state changes only after them.
		machine.Add(new LevelStateMachineTransitionAction(LevelState.Build, LevelState.Drive, () => order += machine.state + " ", -5));
		machine.Add(new LevelStateMachineTransitionAction(LevelState.Drive, LevelState.Drive, late, 0));
		machine.Add(new LevelStateMachineTransitionAction(LevelState.Build, LevelState.Replay, () => order += "replay ", 0));
		// Removing an action that was never added changes nothing.
		machine.Remove(() => { });

		machine.ChangeState(LevelState.Drive);
		// The Build to Replay action does not run, because only the Build to Drive actions match
		// this change.
		Assert.Equal("Build late ", order);
		Assert.Equal(LevelState.Drive, machine.state);
		// Removing "late" also removes its Drive to Drive transition, so the next change to Drive
		// adds nothing to the order.
		machine.Remove(late);
		machine.ChangeState(LevelState.Drive);
		Assert.Equal("Build late ", order);
	}

	[Fact]
	public void ReplayEndsOnceDoesNotAdvanceWhilePausedAndStopsWithoutEnd()
	{
		StartGame();
		ReplayPlayer player = ServiceRegistry.Get<ReplayPlayer>();
		GameObjectTrack track = new GameObjectTrack("Vehicle", InstanceType.Level) { firstKey = 1f, lastKey = 1.5f };
		track.transform.positionKeyframes.Add(new StuntsPositionKeyframe { time = 1.5f, value = new float3 { x = 3f } });
		// The second track names an object that does not exist; playback must go on without it.
		player.replay = new Replay(new System.Collections.Generic.List<GameObjectTrack> { track, new GameObjectTrack("Missing", InstanceType.Level) { firstKey = 0.5f, lastKey = 0.75f } }, 0.5f);
		int ends = 0;
		player.EndReached += () => ends++;

		player.Play();
		Engine.Broadcast("OnApplicationPause", true);
		// While the application is paused, 20 frames leave the replay paused and not advanced.
		Frames(20);
		Assert.True(player.isPaused);
		Engine.Broadcast("OnApplicationPause", false);
		// After seven frames the vehicle still sits at x = 0 and the end has not been reached.
		Frames(7);
		Assert.Equal(0f, vehicle.transform.position.x);
		Assert.Equal(0, ends);
		// Five more frames reach the last key at 1.5: x becomes 3, EndReached fires once and
		// playback stops.
		Frames(5);
		Assert.Equal(3f, vehicle.transform.position.x);
		Assert.Equal(1, ends);
		Assert.False(player.isPlaying);

		player.Play();
		// Stopping before the end must not raise EndReached, even after later frames.
		player.Stop();
		Frames(20);
		Assert.Equal(1, ends);
	}
}
