namespace TordeRel.Replay
{
	/// <summary>
	/// Plays the replay of a run; EndReached is raised once when it has played to its end.
	/// </summary>
	public interface IReplayPlayer
	{
		bool isPlaying { get; }

		bool isPaused { get; }

		event System.Action EndReached;

		void Play();

		void Stop();
	}
}
