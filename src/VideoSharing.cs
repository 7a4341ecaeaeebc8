/*
 * Drives automatic recording of drive runs and the share flow on top of an IVideoSharer service.
 * AwakeEx waits for all services, then connects the start of a run to StartRecording and registers
 * level-state transitions that either stop a run recording or abort a replay recording. Share
 * shows the sharing interface for the current run's clip. When no such clip exists, it replays the
 * run while recording and shows the interface once the replay ends. Metadata takes its score and
 * date from live scoring or, after a replay savegame has loaded, from that savegame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TordeRel;
using TordeRel.Coroutines.CustomCoroutines;
using TordeRel.Replay;
using TordeRel.VideoSharing;
using UnityEngine;

public class VideoSharing : InitializationBehaviour
{
	/// <summary>
	/// Becomes true only once a delayed start has actually begun recording or a replay recording
	/// has finished. A new run, a loaded replay and an abort clear it.
	/// </summary>
	public bool hasVideoOfCurrentRun { get; private set; }

	/// <summary>
	/// Measured in Time.time seconds from StartTimer to StopTimer. For example, a start at 12.5 and
	/// a stop at 40.0 give 27.5. It stays NaN until the first stop.
	/// </summary>
	public float recordingDuration { get; private set; }

	public bool isRecordingReplayVideo { get; private set; }

	private LevelStateMachine levelStateMachine;

	private Options options;

	private ReplaySavegameStorage replaySavegameStorage;

	private IBinding<Level> levelBinding;

	private ReplaySavegameLoader replaySavegameLoader;

	private Scoring scoring;

	private ReplayRecording replayRecording;

	private DriveModeRun driveModeRun;

	private StuntsTracker stuntsTracker;

	private BridgeConstructorApplication bridgeConstructorApplication;

	private IReplayPlayer replayPlayer;

	private IVideoSharer videoSharer;

	private CoroutineEx delayedRecordingStart;

	private CoroutineEx delayedReplayRecordingStop;

	/// <summary>
	/// Prevents a second run start from scheduling another recording while one is already pending
	/// or running.
	/// </summary>
	private bool isRecording;

	/// <summary>
	/// Null means the live scoring result is used for metadata.
	/// </summary>
	private ReplaySavegame replaySavegameForResult;

	private float recordingStartTime;

	protected override IEnumerable AwakeEx()
	{
		// The handlers below are wired only after every service has been resolved.
		yield return WaitAll(base.AwakeEx(), GetService(out levelStateMachine), GetService(out replayPlayer), GetService(out videoSharer), GetService(out options), GetService(out replaySavegameStorage), GetService(out driveModeRun), GetService(out levelBinding), GetService(out scoring), GetService(out replaySavegameLoader), GetService(out replayRecording), GetService(out stuntsTracker), GetService(out bridgeConstructorApplication));
		driveModeRun.Started += StartRecording;
		// Starting a new replay recording switches metadata back to live scoring, while loading a
		// savegame switches it to that savegame's values.
		replayRecording.BeforeStarted += UseScoringResult;
		replaySavegameLoader.Loaded += UseLoadedReplaySavegameResult;
		bridgeConstructorApplication.ApplicationPauseEvent += OnApplicationPaused;
		// Transitions out of Drive or LevelFinish stop a run recording. Drive to LevelFinish is
		// not listed, so a run recording keeps going on the finish screen.
		levelStateMachine.Add(new LevelStateMachineTransitionAction(LevelState.Drive, LevelState.Build, StopRecording, -10));
		levelStateMachine.Add(new LevelStateMachineTransitionAction(LevelState.Drive, LevelState.Drive, StopRecording, -10));
		levelStateMachine.Add(new LevelStateMachineTransitionAction(LevelState.Drive, LevelState.Replay, StopRecording, -10));
		levelStateMachine.Add(new LevelStateMachineTransitionAction(LevelState.LevelFinish, LevelState.Drive, StopRecording, -10));
		levelStateMachine.Add(new LevelStateMachineTransitionAction(LevelState.LevelFinish, LevelState.Build, StopRecording, -10));
		levelStateMachine.Add(new LevelStateMachineTransitionAction(LevelState.LevelFinish, LevelState.LevelFinishReplay, StopRecording, -10));
		// Leaving a replay state cancels any replay video that Share started.
		levelStateMachine.Add(new LevelStateMachineTransitionAction(LevelState.Replay, LevelState.Drive, AbortReplayVideoRecording, -10));
		levelStateMachine.Add(new LevelStateMachineTransitionAction(LevelState.Replay, LevelState.Build, AbortReplayVideoRecording, -10));
		levelStateMachine.Add(new LevelStateMachineTransitionAction(LevelState.LevelFinishReplay, LevelState.LevelFinish, AbortReplayVideoRecording, -10));
		// NaN marks that no timing has happened yet.
		recordingStartTime = float.NaN;
		recordingDuration = float.NaN;
		videoSharer.UploadCompleted += OnUploadCompleted;
	}

	protected override void OnDestroyEx()
	{
		StopDelayedRecordingStartCoroutine();
		// Services are assigned asynchronously in AwakeEx, so any of them may still be null if the
		// object is destroyed early.
		if (levelStateMachine != null)
		{
			levelStateMachine.Remove(StartRecording);
			levelStateMachine.Remove(StopRecording);
			levelStateMachine.Remove(AbortReplayVideoRecording);
		}
		if (driveModeRun != null)
		{
			driveModeRun.Started -= StartRecording;
		}
		if (replayRecording != null)
		{
			replayRecording.BeforeStarted -= UseScoringResult;
		}
		if (replaySavegameLoader != null)
		{
			replaySavegameLoader.Loaded -= UseLoadedReplaySavegameResult;
		}
		if (videoSharer != null)
		{
			videoSharer.UploadCompleted -= OnUploadCompleted;
		}
		if (bridgeConstructorApplication != null)
		{
			bridgeConstructorApplication.ApplicationPauseEvent -= OnApplicationPaused;
		}
		base.OnDestroyEx();
	}

	private void UseScoringResult()
	{
		replaySavegameForResult = null;
	}

	private void UseLoadedReplaySavegameResult(ReplaySavegame replaySavegame)
	{
		replaySavegameForResult = replaySavegame;
	}

	protected override void OnEnableEx()
	{
		base.OnEnableEx();
		replaySavegameStorage.Loaded += OnReplayLoaded;
	}

	protected override void OnDisableEx()
	{
		if (replaySavegameStorage != null)
		{
			replaySavegameStorage.Loaded -= OnReplayLoaded;
		}
		base.OnDisableEx();
	}

	private void OnReplayLoaded()
	{
		hasVideoOfCurrentRun = false;
	}

	private void OnUploadCompleted()
	{
		stuntsTracker.TrackVideoUploadCompleted(levelBinding.Data);
	}

	private void StartRecording()
	{
		if (isRecording)
		{
			return;
		}
		hasVideoOfCurrentRun = false;
		if (options.isAutomaticVideoRecordingEnabled.value)
		{
			// An already pending start is reused rather than scheduled twice.
			if (delayedRecordingStart == null)
			{
				delayedRecordingStart = StartCoroutine(DelayedStartRecording());
			}
			// Timing starts now, even though the sharer is only told to start one frame later.
			StartTimer();
			isRecording = true;
		}
	}

	private IEnumerable DelayedStartRecording()
	{
		// Waiting one frame gives a StopRecording in the same frame the chance to cancel the start
		// before anything is recorded.
		yield return null;
		videoSharer.StartRecording();
		hasVideoOfCurrentRun = true;
		delayedRecordingStart = null;
		SetChanged();
	}

	public void StopRecording()
	{
		StopDelayedRecordingStartCoroutine();
		// When automatic recording is off, only the pending start is cancelled and isRecording is
		// cleared.
		if (options.isAutomaticVideoRecordingEnabled.value)
		{
			videoSharer.StopRecording();
			StopTimer();
			isRecording = false;
		}
	}

	private void StartTimer()
	{
		recordingStartTime = Time.time;
	}

	private void StopTimer()
	{
		recordingDuration = Time.time - recordingStartTime;
	}

	private void StopDelayedRecordingStartCoroutine()
	{
		isRecording = false;
		if (delayedRecordingStart != null)
		{
			delayedRecordingStart.Stop();
			delayedRecordingStart = null;
		}
	}

	private void AbortReplayVideoRecording()
	{
		isRecording = false;
		StopDelayedRecordingStartCoroutine();
		// Only a replay recording that is in progress is torn down; otherwise only the flags and
		// the pending start are cleared.
		if (isRecordingReplayVideo)
		{
			if (delayedReplayRecordingStop != null)
			{
				delayedReplayRecordingStop.Stop();
			}
			delayedReplayRecordingStop = null;
			videoSharer.StopRecording();
			replayPlayer.EndReached -= OnEndReached;
			hasVideoOfCurrentRun = false;
			isRecordingReplayVideo = false;
			SetChanged();
		}
	}

	public void Share()
	{
		StopDelayedRecordingStartCoroutine();
		// Share does nothing at all unless the platform is supported and recording is enabled.
		if (videoSharer.isSupportedPlatform && videoSharer.isRecordingEnabled)
		{
			if (hasVideoOfCurrentRun && videoSharer.hasRecording)
			{
				// A run's recording that is still going (on the finish screen) ends its timer here.
				if (!videoSharer.isStopped)
				{
					StopTimer();
				}
				videoSharer.StopRecording();
				SetMetadata();
				videoSharer.ShowSharingInterface();
			}
			else
			{
				// With no clip from this run, for example because automatic recording is off or a
				// replay was loaded, the replay is recorded instead.
				RecordVideoOfReplay();
			}
		}
	}

	private void SetMetadata()
	{
		DateTime lastWriteTime;
		int score;
		if (replaySavegameForResult == null)
		{
			score = scoring.totalScore;
			lastWriteTime = DateTime.Now;
		}
		else
		{
			score = replaySavegameForResult.score;
			lastWriteTime = replaySavegameForResult.lastWriteTime;
		}
		Level level = levelBinding.Data;
		// For example, a level with package index 2 and level index 5 is labelled "2-5". Time is
		// the last measured recordingDuration.
		videoSharer.SetMetadata(new Dictionary<string, object>
		{
			{
				"Level",
				level.levelPackage.index + "-" + level.index
			},
			{ "Score", score },
			{ "Time", recordingDuration },
			{
				"Date",
				lastWriteTime.ToLocalTime().ToString()
			}
		});
	}

	private void RecordVideoOfReplay()
	{
		isRecording = true;
		StartTimer();
		isRecordingReplayVideo = true;
		hasVideoOfCurrentRun = false;
		if (replayPlayer.isPlaying || replayPlayer.isPaused)
		{
			replayPlayer.Stop();
		}
		// Stopping and then starting ends any earlier clip, so the new clip covers only the
		// replay.
		videoSharer.StopRecording();
		videoSharer.StartRecording();
		// The handler is subscribed before Play so the end of the replay cannot be missed.
		replayPlayer.EndReached += OnEndReached;
		replayPlayer.Play();
		SetChanged();
	}

	private void OnEndReached()
	{
		// Unsubscribing makes the handler fire once per recorded replay.
		replayPlayer.EndReached -= OnEndReached;
		delayedReplayRecordingStop = StartCoroutine(DelayStoppingReplayRecording());
	}

	private IEnumerable DelayStoppingReplayRecording()
	{
		// Recording continues for one second after the replay ends before it stops.
		yield return new WaitForSeconds(1f);
		videoSharer.StopRecording();
		hasVideoOfCurrentRun = true;
		isRecordingReplayVideo = false;
		delayedReplayRecordingStop = null;
		StopTimer();
		SetChanged();
		// The sharing interface opens only if the sharer reports that a clip exists.
		if (videoSharer.hasRecording)
		{
			SetMetadata();
			videoSharer.ShowSharingInterface();
		}
		isRecording = false;
	}

	private void OnApplicationPaused(bool isPaused)
	{
		// While the app is paused, an active recording is paused, and it resumes through
		// StartRecording when the app returns.
		if (isPaused && videoSharer.isRecording)
		{
			videoSharer.PauseRecording();
		}
		else if (!isPaused && videoSharer.isPaused)
		{
			videoSharer.StartRecording();
		}
	}
}
