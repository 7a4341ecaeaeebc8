using ProtoBuf;

namespace TordeRel.Replay.TordeRelReplay
{
	/// <summary>
	/// A float value at a replay time.
	/// </summary>
	[ProtoContract]
	[System.Serializable]
	public struct FloatKeyframe {
		[ProtoMember(1)]
		public float time;

		[ProtoMember(2)]
		public float value;
	}

}
