using System.Collections;
using TordeRel;

/// <summary>
/// A drive run: Started is raised whenever the level enters Drive.
/// </summary>
public class DriveModeRun : InitializationBehaviour
{
	private LevelStateMachine levelStateMachine;

	public event System.Action Started;

	protected override IEnumerable AwakeEx()
	{
		yield return WaitAll(base.AwakeEx(), GetService(out levelStateMachine));
		foreach (LevelState from in new[] { LevelState.Build, LevelState.Drive, LevelState.LevelFinish, LevelState.Replay })
		{
			levelStateMachine.Add(new LevelStateMachineTransitionAction(from, LevelState.Drive, OnStarted, 0));
		}
	}

	private void OnStarted()
	{
		if (this.Started != null)
		{
			this.Started();
		}
	}
}
