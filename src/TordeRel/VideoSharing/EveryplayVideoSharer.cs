/*
 * Adapts the Everyplay plugin's static API to the video-sharer contract. Commands go straight to
 * Everyplay, but most state changes happen only when Everyplay's events come back through the
 * handlers subscribed in OnEnableEx. Those handlers update state and hasRecording, re-raise the
 * interface events and call SetChanged. Every command first calls _MakeSureIsInit so that the
 * one-time plugin setup runs before any other Everyplay call. isSupportedPlatform checks a
 * device-model blacklist once and caches only whether the device was blacklisted.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TordeRel.VideoSharing
{
	public class EveryplayVideoSharer : InitializationBehaviour, IVideoSharer, IDependencyObject
	{
		private enum State
		{
			Stopped,
			Recording,
			Paused
		}

		/// <summary>
		/// Public, so Unity serializes it, and the interface reports it unchanged.
		/// </summary>
		public bool isAutomaticRecordingSupported = true;

		[Tooltip("The SystemInfo.deviceModel (or a prefix of the SystemInfo.deviceModel) of devices that will have isSupportedPlatform forced to false")]
		[SerializeField]
		private string[] blacklistedDevices = new string[0];

		private bool isRecordingEnabled;

		private bool hasRecording;

		private State state;

		/// <summary>
		/// Set on the first read of isSupportedPlatform. Later reads answer from isBlacklisted
		/// alone and do not repeat the Everyplay checks below.
		/// </summary>
		private bool didCheckBlacklist;

		private bool isBlacklisted;

		/// <summary>
		/// Guards _MakeSureIsInit so the setup calls run once per instance.
		/// </summary>
		private bool _isInit;

		public event System.Action<bool> RecordingEnabled;

		public event System.Action RecordingStarted;

		public event System.Action RecordingStopped;

		public event System.Action UploadCompleted;

		bool IVideoSharer.isRecordingEnabled => isRecordingEnabled;

		bool IVideoSharer.isSupportedPlatform
		{
			get
			{
				if (didCheckBlacklist)
				{
					return !isBlacklisted;
				}
				didCheckBlacklist = true;
				string deviceModel = SystemInfo.deviceModel;
				for (int i = 0; i < blacklistedDevices.Length; i++)
				{
					string prefix = blacklistedDevices[i];
					if (string.IsNullOrEmpty(prefix))
					{
						continue;
					}
					// Per the tooltip, entries are prefixes, so one entry can cover several model
					// strings that begin with it.
					if (StringHelper.StartsWithFast(deviceModel, prefix))
					{
						Debug.Log("Device model " + StringHelper.Quoted(deviceModel) + " matches explicit blacklist prefix " + StringHelper.Quoted(prefix) + ". Forcing deactivation of Everyplay!");
						isBlacklisted = true;
						return false;
					}
				}
				Debug.Log("Everyplay.IsSupported");
				// Initialization runs before the plugin is queried, so the disable-single-core
				// setting is already applied.
				_MakeSureIsInit();
				if (!Everyplay.IsSupported())
				{
					return false;
				}
				if (!Everyplay.IsRecordingSupported())
				{
					return false;
				}
				return true;
			}
		}

		bool IVideoSharer.isAutomaticRecordingSupported => isAutomaticRecordingSupported;

		bool IVideoSharer.hasRecording => hasRecording;

		bool IVideoSharer.isRecording => state == State.Recording;

		bool IVideoSharer.isPaused => state == State.Paused;

		bool IVideoSharer.isStopped => state == State.Stopped;

		void IVideoSharer.StartRecording()
		{
			_MakeSureIsInit();
			// The state is not changed here. It becomes Recording only when Everyplay's
			// RecordingStarted event reaches OnRecordingStarted. In the Recording state, this call
			// does nothing.
			if (state == State.Stopped)
			{
				Everyplay.StartRecording();
			}
			else if (state == State.Paused)
			{
				Everyplay.ResumeRecording();
			}
		}

		void IVideoSharer.PauseRecording()
		{
			_MakeSureIsInit();
			// Unlike start and stop, pausing sets the state directly instead of waiting for a
			// plugin event.
			state = State.Paused;
			Everyplay.PauseRecording();
		}

		void IVideoSharer.StopRecording()
		{
			_MakeSureIsInit();
			// The state returns to Stopped only when OnRecordingStopped runs.
			Everyplay.StopRecording();
		}

		void IVideoSharer.ShowSharingInterface()
		{
			_MakeSureIsInit();
			// An active or paused recording is stopped before the sharing modal opens.
			if (state == State.Recording || state == State.Paused)
			{
				Everyplay.StopRecording();
			}
			Everyplay.ShowSharingModal();
		}

		void IVideoSharer.SetMetadata(Dictionary<string, object> data)
		{
			_MakeSureIsInit();
			Everyplay.SetMetadata(data);
		}

		protected override void OnEnableEx()
		{
			base.OnEnableEx();
			// These subscriptions are paired with the removals in OnDisableEx. Plugin events that
			// fire while the component is disabled are not seen, so state can drift from the
			// plugin.
			Everyplay.ReadyForRecording += OnReadyForRecordingFired;
			Everyplay.RecordingStarted += OnRecordingStarted;
			Everyplay.RecordingStopped += OnRecordingStopped;
			Everyplay.UploadDidStart += OnUploadStarted;
			Everyplay.UploadDidComplete += OnUploadCompleted;
		}

		protected override void OnDisableEx()
		{
			base.OnDisableEx();
			Everyplay.ReadyForRecording -= OnReadyForRecordingFired;
			Everyplay.RecordingStarted -= OnRecordingStarted;
			Everyplay.RecordingStopped -= OnRecordingStopped;
			Everyplay.UploadDidStart -= OnUploadStarted;
			Everyplay.UploadDidComplete -= OnUploadCompleted;
		}

		private void _MakeSureIsInit()
		{
			if (!_isInit)
			{
				_isInit = true;
				Everyplay.SetDisableSingleCoreDevices(disable: false);
				// This value holds only until ReadyForRecording reports through
				// OnReadyForRecordingFired, which overwrites it.
				isRecordingEnabled = Everyplay.IsRecordingSupported();
				Debug.Log("Everyplay\n  IsSupported: " + Everyplay.IsSupported() + "\n  IsRecordingSupported: " + Everyplay.IsRecordingSupported());
			}
		}

		private void OnReadyForRecordingFired(bool isEnabled)
		{
			isRecordingEnabled = isEnabled;
			if (this.RecordingEnabled != null)
			{
				this.RecordingEnabled(isEnabled);
			}
			SetChanged();
		}

		private void OnRecordingStarted()
		{
			hasRecording = true;
			state = State.Recording;
			if (this.RecordingStarted != null)
			{
				this.RecordingStarted();
			}
			SetChanged();
		}

		private void OnRecordingStopped()
		{
			state = State.Stopped;
			if (this.RecordingStopped != null)
			{
				this.RecordingStopped();
			}
			SetChanged();
		}

		private void OnUploadStarted(int videoId)
		{
			// Once an upload begins, the recording no longer counts as available. The videoId is
			// not used.
			hasRecording = false;
			SetChanged();
		}

		private void OnUploadCompleted(int videoId)
		{
			if (this.UploadCompleted != null)
			{
				this.UploadCompleted();
			}
			SetChanged();
		}
	}
}
