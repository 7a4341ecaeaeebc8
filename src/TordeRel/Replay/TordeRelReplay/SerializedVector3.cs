/*
 * Vector3 packed as three Float16 components, converting implicitly both ways. Each component is
 * rounded to half precision on the way in, so 1000.3 reads back as 1000.5, and anything of 65536
 * or more reads back as infinity.
 */
using UnityDataTypes = ProtoBuf.UnityDataTypes;
using ProtoBuf;
using Vector3 = UnityEngine.Vector3;

namespace TordeRel.Replay.TordeRelReplay
{
	[ProtoContract]
	[System.Serializable]
	public struct SerializedVector3 {
		[ProtoMember(1)]
		public UnityDataTypes.Float16 x;

		[ProtoMember(2)]
		public UnityDataTypes.Float16 y;

		[ProtoMember(3)]
		public UnityDataTypes.Float16 z;

		public SerializedVector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static implicit operator Vector3(SerializedVector3 v) {
			return new UnityEngine.Vector3(v.x, v.y, v.z);
		}

		public static implicit operator SerializedVector3(Vector3 v) {
			return new SerializedVector3(v.x, v.y, v.z);
		}
	}
}
