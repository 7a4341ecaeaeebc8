using ProtoBuf.UnityDataTypes;
using ProtoBuf;

namespace TordeRel.Replay.TordeRelReplay
{
	/// <summary>
	/// A full-precision position at a replay time.
	/// </summary>
	[ProtoContract]
	[System.Serializable]
	public struct StuntsPositionKeyframe {
		[ProtoMember(1)]
		public float time;

		[ProtoMember(2)]
		public float3 value;
	}

}
