using System.Collections.Generic;
using System.Linq;
using TordeRel;

/// <summary>
/// The level's current state; a change runs the actions registered for that transition, in
/// ascending priority, before the new state becomes current. Drive to Drive is a restart.
/// </summary>
public class LevelStateMachine : InitializationBehaviour
{
	private readonly List<LevelStateMachineTransitionAction> transitionActions = new List<LevelStateMachineTransitionAction>();

	public LevelState state { get; private set; }

	public void Add(LevelStateMachineTransitionAction transitionAction)
	{
		transitionActions.Add(transitionAction);
	}

	/// <summary>
	/// Removes every transition that runs this action.
	/// </summary>
	public void Remove(System.Action action)
	{
		transitionActions.RemoveAll(transitionAction => transitionAction.action == action);
	}

	public void ChangeState(LevelState newState)
	{
		foreach (LevelStateMachineTransitionAction transitionAction in transitionActions.Where(transitionAction => transitionAction.from == state && transitionAction.to == newState).OrderBy(transitionAction => transitionAction.priority).ToList())
		{
			transitionAction.action();
		}
		state = newState;
	}
}
