/*
 * Implements the video-sharer contract with no real capture: starting and stopping only flip
 * flags, raise the matching events and call SetChanged so dependents re-read the state. The three
 * serialized flags let the inspector choose what the interface reports for enabled, supported and
 * has-recording. ShowSharingInterface sets a flag that OnGUI reads each frame to draw an
 * immediate-mode panel. The panel's Share button raises UploadCompleted as though an upload had
 * finished. Pause and SetMetadata do nothing, so isPaused always reads false.
 */
using System.Collections;
using System.Collections.Generic;
using TordeRel;
using TordeRel.VideoSharing;
using UnityEngine;

public class DummyVideoSharer : InitializationBehaviour, IVideoSharer, IDependencyObject
{
	[SerializeField]
	private bool isRecordingEnabled = true;

	[SerializeField]
	private bool isSupportedPlatform = true;

	[SerializeField]
	private bool hasRecording;

	private bool isSharingInterfaceVisible;

	private bool isRecording;

	public event System.Action<bool> RecordingEnabled;

	public event System.Action RecordingStarted;

	public event System.Action RecordingStopped;

	public event System.Action UploadCompleted;

	bool IVideoSharer.isRecordingEnabled => isRecordingEnabled;

	bool IVideoSharer.isSupportedPlatform => isSupportedPlatform;

	bool IVideoSharer.hasRecording => hasRecording;

	bool IVideoSharer.isRecording => isRecording;

	bool IVideoSharer.isPaused => false;

	bool IVideoSharer.isStopped => !isRecording;

	bool IVideoSharer.isAutomaticRecordingSupported => true;

	void IVideoSharer.StartRecording()
	{
		// hasRecording stays true after StopRecording, because nothing in this class sets it back
		// to false.
		hasRecording = true;
		isRecording = true;
		if (this.RecordingStarted != null)
		{
			this.RecordingStarted();
		}
		SetChanged();
	}

	void IVideoSharer.PauseRecording()
	{
	}

	void IVideoSharer.StopRecording()
	{
		isRecording = false;
		if (this.RecordingStopped != null)
		{
			this.RecordingStopped();
		}
		SetChanged();
	}

	void IVideoSharer.ShowSharingInterface()
	{
		isSharingInterfaceVisible = true;
		SetChanged();
	}

	void IVideoSharer.SetMetadata(Dictionary<string, object> data)
	{
	}

	protected override IEnumerable AwakeEx()
	{
		yield return base.AwakeEx();
	}

	private void OnGUI()
	{
		if (isSharingInterfaceVisible)
		{
			GUILayout.Box("Dummy Video Sharer");
			// The toggles only display the flags; their return values are discarded, so clicking
			// them changes nothing.
			GUILayout.Toggle(hasRecording, "hasRecording");
			GUILayout.Toggle(isRecordingEnabled, "isRecordingEnabled");
			GUILayout.Toggle(isSupportedPlatform, "isSupportedPlatform");
			GUILayout.Toggle(isRecording, "isRecording");
			if (GUILayout.Button("Close"))
			{
				isSharingInterfaceVisible = false;
			}
			// Both buttons hide the panel, but only Share raises UploadCompleted.
			if (GUILayout.Button("Share"))
			{
				if (this.UploadCompleted != null)
				{
					this.UploadCompleted();
				}
				isSharingInterfaceVisible = false;
			}
		}
	}
}
