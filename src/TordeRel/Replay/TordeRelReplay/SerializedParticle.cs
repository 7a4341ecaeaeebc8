/*
 * One particle snapshot in a replay. Position, axis and velocity use half-precision vectors, and
 * rotation, size, lifetimes and angular velocity use single Float16 values, so each keeps only
 * about three significant digits. The colour is stored as four bytes and the random seed in full.
 */
using ProtoBuf;
using UnityDataTypes = ProtoBuf.UnityDataTypes;
using Vector3 = UnityEngine.Vector3;

namespace TordeRel.Replay.TordeRelReplay
{
	[ProtoContract]
	[System.Serializable]
	public class SerializedParticle {
		[ProtoMember(1)]
		public SerializedVector3 position;

		[ProtoMember(2)]
		public UnityDataTypes.Float16 rotation;

		[ProtoMember(3)]
		public UnityDataTypes.Float16 size;

		[ProtoMember(4)]
		public UnityDataTypes.Float16 startLifetime;

		[ProtoMember(5)]
		public UnityDataTypes.Float16 lifetime;

		[ProtoMember(6)]
		public SerializedColor32 color;

		[ProtoMember(7)]
		public SerializedVector3 axisOfRotation;

		[ProtoMember(8)]
		public uint randomSeed;

		[ProtoMember(9)]
		public SerializedVector3 velocity;

		[ProtoMember(10)]
		public UnityDataTypes.Float16 angularVelocity;
	}
}
