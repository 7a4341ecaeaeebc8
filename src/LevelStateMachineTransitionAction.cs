/// <summary>
/// An action run when the level changes from one state to another; lower priorities run first.
/// </summary>
public class LevelStateMachineTransitionAction
{
	public readonly LevelState from;

	public readonly LevelState to;

	public readonly System.Action action;

	public readonly int priority;

	public LevelStateMachineTransitionAction(LevelState from, LevelState to, System.Action action, int priority)
	{
		this.from = from;
		this.to = to;
		this.action = action;
		this.priority = priority;
	}
}
