using TordeRel;
using UnityEngine;

/// <summary>
/// Tracks the game's events for analytics.
/// </summary>
public class StuntsTracker : InitializationBehaviour
{
	public void TrackVideoUploadCompleted(Level level)
	{
		Debug.Log("StuntsTracker: VideoUploadCompleted, level " + level.levelPackage.index + "-" + level.index);
	}
}
