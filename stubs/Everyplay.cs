// Stand-in for the Everyplay SDK and its service (video recording and sharing): only the members that
// EveryplayVideoSharer calls. Recording is supported; the "upload" is this process's own bookkeeping.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Everyplay
{
	private enum Recording
	{
		None,
		Running,
		Paused
	}

	private static Recording recording;

	private static bool hasStoppedRecording;

	private static int lastVideoId;

	/// <summary>The metadata of the next video, as last set.</summary>
	public static Dictionary<string, object> metadata { get; private set; }

	public static event Action<bool> ReadyForRecording;

	public static event Action RecordingStarted;

	public static event Action RecordingStopped;

	public static event Action<int> UploadDidStart;

	public static event Action<int> UploadDidComplete;

	public static bool IsSupported() => true;

	public static bool IsRecordingSupported() => true;

	/// <summary>Sets the SDK up; it is then ready for recording.</summary>
	public static void SetDisableSingleCoreDevices(bool disable)
	{
		ReadyForRecording?.Invoke(true);
	}

	public static void StartRecording()
	{
		Debug.Log("Everyplay: recording started");
		recording = Recording.Running;
		RecordingStarted?.Invoke();
	}

	public static void ResumeRecording()
	{
		Debug.Log("Everyplay: recording resumed");
		recording = Recording.Running;
		RecordingStarted?.Invoke();
	}

	public static void PauseRecording()
	{
		if (recording == Recording.Running)
		{
			Debug.Log("Everyplay: recording paused");
			recording = Recording.Paused;
		}
	}

	public static void StopRecording()
	{
		if (recording != Recording.None)
		{
			Debug.Log("Everyplay: recording stopped");
			recording = Recording.None;
			hasStoppedRecording = true;
			RecordingStopped?.Invoke();
		}
	}

	public static void SetMetadata(Dictionary<string, object> data)
	{
		metadata = data;
		Debug.Log("Everyplay: metadata " + string.Join(", ", data.Select(entry => entry.Key + "=" + entry.Value)));
	}

	/// <summary>Opens the sharing modal, which uploads the last stopped recording.</summary>
	public static void ShowSharingModal()
	{
		Debug.Log("Everyplay: sharing modal");
		if (hasStoppedRecording)
		{
			int videoId = ++lastVideoId;
			Debug.Log("Everyplay: uploading video " + videoId);
			UploadDidStart?.Invoke(videoId);
			UploadDidComplete?.Invoke(videoId);
		}
	}
}
