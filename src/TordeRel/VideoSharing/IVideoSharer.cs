using System.Collections.Generic;

namespace TordeRel.VideoSharing
{
	/// <summary>
	/// Records the game as a video and shares it.
	/// </summary>
	public interface IVideoSharer : IDependencyObject
	{
		event System.Action<bool> RecordingEnabled;

		event System.Action RecordingStarted;

		event System.Action RecordingStopped;

		event System.Action UploadCompleted;

		bool isRecordingEnabled { get; }

		bool isSupportedPlatform { get; }

		bool isAutomaticRecordingSupported { get; }

		bool hasRecording { get; }

		bool isRecording { get; }

		bool isPaused { get; }

		bool isStopped { get; }

		/// <summary>
		/// The "record" action finds these four methods by name, so renaming them breaks it.
		/// </summary>
		void StartRecording();

		void PauseRecording();

		void StopRecording();

		void ShowSharingInterface();

		void SetMetadata(Dictionary<string, object> data);
	}
}
