using ProtoBuf;

namespace TordeRel.Replay.TordeRelReplay
{
	/// <summary>
	/// A full-float colour at a replay time.
	/// </summary>
	[ProtoContract]
	[System.Serializable]
	public struct ColorKeyframe {
		[ProtoMember(1)]
		public float time;

		[ProtoMember(2)]
		public SerializedColor value;
	}

}
