using System.Collections;
using TordeRel;

/// <summary>
/// The score of the current drive run.
/// </summary>
public class Scoring : InitializationBehaviour
{
	private DriveModeRun driveModeRun;

	public int totalScore { get; private set; }

	protected override IEnumerable AwakeEx()
	{
		yield return WaitAll(base.AwakeEx(), GetService(out driveModeRun));
		driveModeRun.Started += OnDriveModeRunStarted;
	}

	private void OnDriveModeRunStarted()
	{
		totalScore = 0;
	}

	/// <summary>
	/// Called by the stunt detection for each stunt.
	/// </summary>
	public void Add(int points)
	{
		totalScore += points;
	}
}
