using ProtoBuf;

namespace TordeRel.Replay.TordeRelReplay
{
	/// <summary>
	/// A text at a replay time.
	/// </summary>
	[ProtoContract]
	[System.Serializable]
	public struct StringKeyframe {
		[ProtoMember(1)]
		public float time;

		[ProtoMember(2)]
		public string value;
	}

}
