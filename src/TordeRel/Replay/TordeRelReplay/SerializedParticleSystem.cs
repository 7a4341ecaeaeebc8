/*
 * Particle snapshots of one particle system over replay time, with list capacity 32 reserved up
 * front.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TordeRel.Replay.TordeRelReplay
{
	[ProtoContract]
	[System.Serializable]
	public class SerializedParticleSystem {
		[ProtoMember(1)]
		public List<ParticlesKeyframe> particlesKeyframes;

		public SerializedParticleSystem() {
			this.particlesKeyframes = new List<ParticlesKeyframe>(32);
		}
	}
}
