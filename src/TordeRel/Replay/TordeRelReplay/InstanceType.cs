namespace TordeRel.Replay.TordeRelReplay
{
	/// <summary>
	/// What a track's object belongs to; Level is the only kind the replays use.
	/// </summary>
	public enum InstanceType {
		Level
	}
}
