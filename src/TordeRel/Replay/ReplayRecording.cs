/*
 * Starts a new Replay on each DriveModeRun.Started, with one track per entry of recordedObjects,
 * and hands it to the ReplayPlayer at once. In Update it adds a position and rotation keyframe per
 * object whenever the level is in Drive and recordingInterval has passed since the last key. Key
 * times are seconds since the run started.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf.UnityDataTypes;
using TordeRel.Replay.TordeRelReplay;
using UnityEngine;

namespace TordeRel.Replay
{
	using TordeRel.Replay.TordeRelReplay.Serialization;

	/// <summary>
	/// Records a replay of each drive run: the position and rotation of each recorded object, every
	/// recordingInterval while the level is in Drive, and hands it to the replay player.
	/// </summary>
	public class ReplayRecording : InitializationBehaviour
	{
		public List<GameObject> recordedObjects = new List<GameObject>();

		public float recordingInterval = 0.25f;

		private DriveModeRun driveModeRun;

		private LevelStateMachine levelStateMachine;

		private ReplayPlayer replayPlayer;

		private Replay replay;

		private float startTime;

		private float nextKeyTime;

		public event System.Action BeforeStarted;

		protected override IEnumerable AwakeEx()
		{
			yield return WaitAll(base.AwakeEx(), GetService(out driveModeRun), GetService(out levelStateMachine), GetService(out replayPlayer));
			driveModeRun.Started += StartRecording;
		}

		private void StartRecording()
		{
			if (this.BeforeStarted != null)
			{
				this.BeforeStarted();
			}
			// Track i belongs to recordedObjects[i], so the list must not change during a run.
			replay = new Replay(recordedObjects.Select(recordedObject => new GameObjectTrack(recordedObject.name, InstanceType.Level)).ToList(), recordingInterval);
			replayPlayer.replay = replay;
			startTime = Time.time;
			// The first keys are taken at time 0, in the same frame as the start.
			AddKeyframes(0f);
		}

		private void Update()
		{
			// With interval 0.25: keys at 0, then at the first frame at or after 0.25, say 0.3,
			// after which the next is due at 0.55, not 0.5.
			if (replay != null && levelStateMachine.state == LevelState.Drive && Time.time - startTime >= nextKeyTime)
			{
				AddKeyframes(Time.time - startTime);
			}
		}

		private void AddKeyframes(float time)
		{
			for (int i = 0; i < recordedObjects.Count; i++)
			{
				GameObjectTrack track = replay.gameObjectTracks[i];
				Transform transform = recordedObjects[i].transform;
				track.transform.positionKeyframes.Add(new StuntsPositionKeyframe { time = time, value = new float3 { x = transform.position.x, y = transform.position.y, z = transform.position.z } });
				track.transform.rotationKeyframes.Add(new QuaternionKeyframe { time = time, value = transform.rotation });
				if (!track.hasKeyframes)
				{
					track.firstKey = time;
				}
				track.lastKey = time;
			}
			nextKeyTime = time + recordingInterval;
		}
	}
}
