using ProtoBuf;

namespace TordeRel.Replay.TordeRelReplay
{
	/// <summary>
	/// A half-precision vector, such as a scale, at a replay time.
	/// </summary>
	[ProtoContract]
	[System.Serializable]
	public struct Vector3Keyframe {
		[ProtoMember(1)]
		public float time;

		[ProtoMember(2)]
		public SerializedVector3 value;
	}

}
