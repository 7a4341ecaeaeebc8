/// <summary>
/// The phases of a level: building the bridge, driving over it, watching the replay, the finish screen
/// and the finish screen's replay.
/// </summary>
public enum LevelState
{
	Build,
	Drive,
	Replay,
	LevelFinish,
	LevelFinishReplay
}
