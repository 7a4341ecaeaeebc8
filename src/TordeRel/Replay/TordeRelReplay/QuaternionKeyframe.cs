using ProtoBuf;

namespace TordeRel.Replay.TordeRelReplay
{
	/// <summary>
	/// A packed rotation at a replay time.
	/// </summary>
	[ProtoContract]
	[System.Serializable]
	public struct QuaternionKeyframe {
		[ProtoMember(1)]
		public float time;

		[ProtoMember(2)]
		public SerializedQuaternion value;
	}

}
