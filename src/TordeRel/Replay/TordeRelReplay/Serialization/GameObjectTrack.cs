/*
 * Replay data model: a Replay holds tracks recorded at one interval, one GameObjectTrack per
 * object, each carrying one sub-record per recorded component, and ReplayHeader tags the format
 * version. A track may point to a root track. AsReference keeps that link and the track list as
 * shared instances across save and load, so a child's rootTrack is the same object that appears in
 * the list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
using TordeRel.Replay.TordeRelReplay.Serialization;
using TordeRel.Replay.TordeRelReplay;

namespace TordeRel.Replay.TordeRelReplay.Serialization {
	[ProtoContract]
	[System.Serializable]
	public class GameObjectTrack {

		[ProtoMember(1, AsReference = true)]
		public GameObjectTrack rootTrack;

		[ProtoMember(2)]
		public string prefabId;

		/// <summary>
		/// NaN means no keyframe has been recorded; hasKeyframes tests firstKey for it.
		/// </summary>
		[ProtoMember(3), DefaultValue(float.NaN)]
		public float firstKey;

		[ProtoMember(4), DefaultValue(float.NaN)]
		public float lastKey;

		[ProtoMember(5)]
		public InstanceType instanceType;


		[ProtoMember(10)]
		public SerializedGameObject gameObject;

		[ProtoMember(11)]
		public SerializedTransform transform;

		[ProtoMember(12)]
		public SerializedBridgeLinkColor bridgeLinkColor;

		[ProtoMember(13)]
		public SerializedRenderer renderer;

		[ProtoMember(14)]
		public SerializedUiText uiText;

		[ProtoMember(15)]
		public SerializedSkinnedMeshRenderer skinnedMeshRenderer;

		[ProtoMember(16)]
		public SerializedParticleSystem particleSystem;

		[ProtoMember(17)]
		public SerializedVehicleCollisionEffectsMaterialColor vehicleCollisionEffectsMaterialColor;

		[ProtoMember(18)]
		public SerializedActivateCameraBlur activateCameraBlur;

		[ProtoMember(19)]
		public SerializedAudioSource audioSource;

		/// <summary>
		/// Every component record is created here, so a new track has no null parts even when that
		/// component is never recorded.
		/// </summary>
		public GameObjectTrack() {
			this.rootTrack = null;
			this.prefabId = "";
			// default to InstanceType.Level which is most common
			this.instanceType = InstanceType.Level;
			this.firstKey = float.NaN;
			this.lastKey = float.NaN;
			this.gameObject = new SerializedGameObject();
			this.transform = new SerializedTransform();
			this.bridgeLinkColor = new SerializedBridgeLinkColor();
			this.renderer = new SerializedRenderer();
			this.uiText = new SerializedUiText();
			this.skinnedMeshRenderer = new SerializedSkinnedMeshRenderer();
			this.particleSystem = new SerializedParticleSystem();
			this.vehicleCollisionEffectsMaterialColor = new SerializedVehicleCollisionEffectsMaterialColor();
			this.activateCameraBlur = new SerializedActivateCameraBlur();
			this.audioSource = new SerializedAudioSource();
		}

		public GameObjectTrack(string prefabId, InstanceType instanceType) : this() {
			this.prefabId = prefabId;
			this.instanceType = instanceType;
		}

		/// <summary>
		/// Child track: it takes the root's instance type but keeps an empty prefabId.
		/// </summary>
		public GameObjectTrack(GameObjectTrack rootTrack) : this() {
			this.rootTrack = rootTrack;
			this.instanceType = rootTrack.instanceType;
		}

		public bool isRoot {
			get {
				return this.rootTrack == null;
			}
		}

		public bool hasKeyframes {
			get {
				return !float.IsNaN(this.firstKey);
			}
		}
	}

	[ProtoContract]
	[System.Serializable]
	public class Replay {
		[ProtoMember(2, AsReference = true)]
		public List<GameObjectTrack> gameObjectTracks;

		[ProtoMember(3)]
		public float recordingInterval;

		public Replay() {
			this.gameObjectTracks = new List<GameObjectTrack>();
			this.recordingInterval = 0.0f;
		}

		/// <summary>
		/// The list is stored as given, not copied, so later changes made by the caller show in the
		/// replay.
		/// </summary>
		public Replay(List<GameObjectTrack> gameObjectTracks, float recordingInterval) {
			this.gameObjectTracks = gameObjectTracks;
			this.recordingInterval = recordingInterval;
		}
	}

	[ProtoContract]
	[System.Serializable]
	public class ReplayHeader {

		/// <summary>
		/// currentVersion equals the only version, Initial, which the constructor also sets.
		/// </summary>
		private const Version currentVersion = Version.Initial;

		[ProtoMember(1)]
		public Version version;

		public enum Version {
			Initial = 1
		}

		public ReplayHeader() {
			this.version = Version.Initial;
		}
	}
}
