using System.Collections;
using TordeRel;
using TordeRel.AdProvider;
using TordeRel.Replay;
using TordeRel.VideoSharing;
using UnityEngine;

/// <summary>
/// The start, the one component that a scene needs: creates and registers the game's services and
/// video sharing, and inits the ad implementations that the scene put beside it. Raises
/// ApplicationPauseEvent from Unity's OnApplicationPause message.
/// </summary>
public class BridgeConstructorApplication : InitializationBehaviour
{
	public event System.Action<bool> ApplicationPauseEvent;

	protected override IEnumerable AwakeEx()
	{
		yield return base.AwakeEx();
		// Each service finds those it asks for already registered.
		gameObject.AddComponent<LevelStateMachine>();
		gameObject.AddComponent<DriveModeRun>();
		gameObject.AddComponent<Scoring>();
		gameObject.AddComponent<Options>();
		gameObject.AddComponent<StuntsTracker>();
		ServiceRegistry.Register<IBinding<Level>>(new Binding<Level>());
		ServiceRegistry.Register<IReplayPlayer>(gameObject.AddComponent<ReplayPlayer>());
		gameObject.AddComponent<ReplayRecording>();
		gameObject.AddComponent<ReplaySavegameStorage>();
		gameObject.AddComponent<ReplaySavegameLoader>();
		GameObject videoSharerObject = new GameObject("VideoSharer");
		videoSharerObject.AddComponent<EveryplayVideoSharer>();
		videoSharerObject.AddComponent<FirstSupportedVideoSharerSelector>();
		ServiceRegistry.Register<IVideoSharer>(videoSharerObject.AddComponent<VideoSharer>());
		gameObject.AddComponent<VideoSharing>();
		foreach (AdProviderImplementationBase adProviderImplementation in GetComponents<AdProviderImplementationBase>())
		{
			adProviderImplementation.Init();
		}
	}

	private void OnApplicationPause(bool isPaused)
	{
		if (this.ApplicationPauseEvent != null)
		{
			this.ApplicationPauseEvent(isPaused);
		}
	}
}
