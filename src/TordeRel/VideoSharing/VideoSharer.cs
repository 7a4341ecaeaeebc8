/*
 * Forwards every IVideoSharer member to an implementation chosen by a VideoSharerSelector
 * component on the same GameObject. The inner sharer is fetched and subscribed in OnEnableEx and
 * released in OnDisableEx, so the reference is only set while the component is enabled. Events
 * from the inner sharer are re-raised, and each one also calls SetChanged. The inner sharer's own
 * Changed notifications are passed on as well. After any StartRecording, loading a scene stops the
 * inner recording.
 */
using UnityEngine;

namespace TordeRel.VideoSharing
{
	public class VideoSharer : InitializationBehaviour, IVideoSharer, IDependencyObject
	{
		private IVideoSharer videoSharer;

		/// <summary>
		/// Set by the first StartRecording and never cleared afterwards.
		/// </summary>
		private bool wasRecordingEverStarted;

		public event System.Action<bool> RecordingEnabled;

		public event System.Action RecordingStarted;

		public event System.Action RecordingStopped;

		public event System.Action UploadCompleted;

		bool IVideoSharer.isRecordingEnabled => videoSharer.isRecordingEnabled;

		bool IVideoSharer.isSupportedPlatform => videoSharer.isSupportedPlatform;

		bool IVideoSharer.isAutomaticRecordingSupported => videoSharer.isAutomaticRecordingSupported;

		bool IVideoSharer.hasRecording => videoSharer.hasRecording;

		bool IVideoSharer.isRecording => videoSharer.isRecording;

		bool IVideoSharer.isPaused => videoSharer.isPaused;

		bool IVideoSharer.isStopped => videoSharer.isStopped;

		void IVideoSharer.StartRecording()
		{
			wasRecordingEverStarted = true;
			videoSharer.StartRecording();
		}

		void IVideoSharer.PauseRecording()
		{
			videoSharer.PauseRecording();
		}

		void IVideoSharer.StopRecording()
		{
			videoSharer.StopRecording();
		}

		void IVideoSharer.ShowSharingInterface()
		{
			videoSharer.ShowSharingInterface();
		}

		void IVideoSharer.SetMetadata(System.Collections.Generic.Dictionary<string, object> data)
		{
			videoSharer.SetMetadata(data);
		}

		protected override void OnEnableEx()
		{
			// The selector is asked again on every enable, so re-enabling can switch to a
			// different implementation. A VideoSharerSelector must be on the same GameObject.
			videoSharer = GetComponent<VideoSharerSelector>().GetVideoSharer();
			videoSharer.Changed += OnVideoSharerChanged;
			videoSharer.RecordingEnabled += OnRecordingEnabled;
			videoSharer.RecordingStarted += OnRecordingStarted;
			videoSharer.RecordingStopped += OnRecordingStopped;
			videoSharer.UploadCompleted += OnUploadCompleted;
		}

		protected override void OnDisableEx()
		{
			// Handlers are removed from the same instance they were added to, before the reference
			// is cleared.
			videoSharer.Changed -= OnVideoSharerChanged;
			videoSharer.RecordingEnabled -= OnRecordingEnabled;
			videoSharer.RecordingStarted -= OnRecordingStarted;
			videoSharer.RecordingStopped -= OnRecordingStopped;
			videoSharer.UploadCompleted -= OnUploadCompleted;
			videoSharer = null;
		}

		/// <summary>
		/// Lets dependents of this facade react to state changes inside the inner sharer.
		/// </summary>
		private void OnVideoSharerChanged(IDependencyObject dependencyObject)
		{
			SetChanged();
		}

		private void OnRecordingEnabled(bool isEnabled)
		{
			if (this.RecordingEnabled != null)
			{
				this.RecordingEnabled(isEnabled);
			}
			SetChanged();
		}

		private void OnRecordingStarted()
		{
			if (this.RecordingStarted != null)
			{
				this.RecordingStarted();
			}
			SetChanged();
		}

		private void OnRecordingStopped()
		{
			if (this.RecordingStopped != null)
			{
				this.RecordingStopped();
			}
			SetChanged();
		}

		private void OnUploadCompleted()
		{
			if (this.UploadCompleted != null)
			{
				this.UploadCompleted();
			}
			SetChanged();
		}

		/// <summary>
		/// Unity calls this after a scene loads; the level index is ignored. Once any recording has
		/// been started, every later scene load sends a stop, even if the inner sharer is already
		/// stopped.
		/// </summary>
		private void OnLevelWasLoaded(int level)
		{
			if (wasRecordingEverStarted)
			{
				videoSharer.StopRecording();
			}
		}
	}
	/// <summary>
	/// Subclasses decide which IVideoSharer implementation the facade wraps.
	/// </summary>
	public abstract class VideoSharerSelector : MonoBehaviour
	{
		public abstract IVideoSharer GetVideoSharer();
	}
}
