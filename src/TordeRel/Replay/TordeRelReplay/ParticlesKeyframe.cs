using System.Collections.Generic;
using ProtoBuf;

namespace TordeRel.Replay.TordeRelReplay
{
	/// <summary>
	/// The particles of a particle system at a replay time.
	/// </summary>
	[ProtoContract]
	[System.Serializable]
	public struct ParticlesKeyframe {
		[ProtoMember(1)]
		public float time;

		[ProtoMember(2)]
		public List<SerializedParticle> value;
	}

}
