/*
 * Play takes the span from the earliest firstKey to the latest lastKey among keyed tracks and
 * poses the objects at once. Update then advances playTime by Time.deltaTime, poses again and
 * raises EndReached when the end is reached. ReplayRecording and ReplaySavegameLoader set replay;
 * an application pause from the start holds playback.
 */
using System.Collections;
using System.Collections.Generic;
using TordeRel.Replay.TordeRelReplay;
using UnityEngine;

namespace TordeRel.Replay
{
	using TordeRel.Replay.TordeRelReplay.Serialization;

	/// <summary>
	/// Plays the replay it was last handed, from its earliest to its latest key, moving each track's
	/// object (the scene object named by the track's prefabId) to the track's last keyframe so far.
	/// </summary>
	public class ReplayPlayer : InitializationBehaviour, IReplayPlayer
	{
		public Replay replay;

		private BridgeConstructorApplication bridgeConstructorApplication;

		private float playTime;

		private float endTime;

		public bool isPlaying { get; private set; }

		public bool isPaused { get; private set; }

		public event System.Action EndReached;

		protected override IEnumerable AwakeEx()
		{
			yield return WaitAll(base.AwakeEx(), GetService(out bridgeConstructorApplication));
			// Unsubscribed in OnDestroyEx, which checks for null because destruction may come
			// before AwakeEx got the start.
			bridgeConstructorApplication.ApplicationPauseEvent += OnApplicationPaused;
		}

		protected override void OnDestroyEx()
		{
			if (bridgeConstructorApplication != null)
			{
				bridgeConstructorApplication.ApplicationPauseEvent -= OnApplicationPaused;
			}
			base.OnDestroyEx();
		}

		private List<GameObjectTrack> tracks
		{
			get
			{
				// With no replay, an empty list makes Play and ShowPlayTime do nothing per track.
				return replay != null ? replay.gameObjectTracks : new List<GameObjectTrack>();
			}
		}

		public void Play()
		{
			// Tracks keyed 0 to 2 and 0.5 to 3 give a span of 0 to 3 s; tracks without keyframes
			// are ignored, and if none has any both stay infinite and become 0, so the next Update
			// ends playback at once.
			playTime = float.PositiveInfinity;
			endTime = float.NegativeInfinity;
			foreach (GameObjectTrack track in tracks)
			{
				if (track.hasKeyframes)
				{
					playTime = System.Math.Min(playTime, track.firstKey);
					endTime = System.Math.Max(endTime, track.lastKey);
				}
			}
			if (float.IsInfinity(playTime))
			{
				playTime = 0f;
				endTime = 0f;
			}
			Debug.Log("ReplayPlayer: playing from " + playTime + " s to " + endTime + " s");
			isPlaying = true;
			isPaused = false;
			ShowPlayTime();
		}

		public void Stop()
		{
			isPlaying = false;
			isPaused = false;
		}

		private void Update()
		{
			if (!isPlaying || isPaused)
			{
				return;
			}
			playTime += Time.deltaTime;
			ShowPlayTime();
			if (playTime >= endTime)
			{
				Debug.Log("ReplayPlayer: end reached");
				isPlaying = false;
				if (this.EndReached != null)
				{
					this.EndReached();
				}
			}
		}

		private void ShowPlayTime()
		{
			foreach (GameObjectTrack track in tracks)
			{
				GameObject gameObject = GameObject.Find(track.prefabId);
				if (gameObject == null)
				{
					continue;
				}
				// Keyframes are taken to be in ascending time: at playTime 1.2 with keys every 0.5
				// s, the last key at or before it is 1.0; before the first key nothing is moved.
				int position = track.transform.positionKeyframes.FindLastIndex(keyframe => keyframe.time <= playTime);
				if (position >= 0)
				{
					ProtoBuf.UnityDataTypes.float3 value = track.transform.positionKeyframes[position].value;
					gameObject.transform.position = new Vector3(value.x, value.y, value.z);
				}
				int rotation = track.transform.rotationKeyframes.FindLastIndex(keyframe => keyframe.time <= playTime);
				if (rotation >= 0)
				{
					gameObject.transform.rotation = track.transform.rotationKeyframes[rotation].value;
				}
			}
		}

		private void OnApplicationPaused(bool isApplicationPaused)
		{
			// A pause that arrives while stopped is ignored, and any resume clears isPaused.
			isPaused = isApplicationPaused && isPlaying;
		}
	}
}
