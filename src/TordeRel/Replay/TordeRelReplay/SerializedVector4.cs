/*
 * Vector4 packed as four Float16 components with implicit conversions both ways. Precision is that
 * of a half: e.g. 0.1 reads back as about 0.09998, so a value read back will not always equal the
 * original exactly.
 */
using UnityDataTypes = ProtoBuf.UnityDataTypes;
using ProtoBuf;
using Vector4 = UnityEngine.Vector4;

namespace TordeRel.Replay.TordeRelReplay
{
	[ProtoContract]
	[System.Serializable]
	public struct SerializedVector4 {
		[ProtoMember(1)]
		public UnityDataTypes.Float16 x;

		[ProtoMember(2)]
		public UnityDataTypes.Float16 y;

		[ProtoMember(3)]
		public UnityDataTypes.Float16 z;

		[ProtoMember(4)]
		public UnityDataTypes.Float16 w;

		public SerializedVector4(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static implicit operator Vector4(SerializedVector4 v) {
			return new UnityEngine.Vector4(v.x, v.y, v.z, v.w);
		}

		public static implicit operator SerializedVector4(Vector4 v) {
			return new SerializedVector4(v.x, v.y, v.z, v.w);
		}
	}
}
