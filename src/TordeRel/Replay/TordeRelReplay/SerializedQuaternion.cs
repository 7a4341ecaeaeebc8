/*
 * Packs a rotation quaternion into four shorts, scaling it so the whole quaternion has length
 * 32767, and unpacks it by dividing by 32767.
 */
using UnityEngine;
using ProtoBuf;

namespace TordeRel.Replay.TordeRelReplay {

	[ProtoContract]
	[System.Serializable]
	public struct SerializedQuaternion {

		[ProtoMember(1)]
		public short x;

		[ProtoMember(2)]
		public short y;

		[ProtoMember(3)]
		public short z;

		[ProtoMember(4)]
		public short w;

		/// <summary>
		/// Dividing by the length first keeps every component within ±32767. E.g. (0, 0, 0, 2) has
		/// length 2, stores w as 32767 and reads back as (0, 0, 0, 1), so only the direction
		/// survives.
		/// </summary>
		public SerializedQuaternion(float x, float y, float z, float w) {
			// Normalize
			float f = Mathf.Sqrt((x * x) + (y * y) + (z * z) + (w * w));
			float precision = 32767.0f / f;

			this.x = (short)Mathf.RoundToInt(x * precision);
			this.y = (short)Mathf.RoundToInt(y * precision);
			this.z = (short)Mathf.RoundToInt(z * precision);
			this.w = (short)Mathf.RoundToInt(w * precision);
		}

		public static implicit operator Quaternion(SerializedQuaternion q) {
			float precision = 1.0f / 32767.0f;
			float x = q.x * precision;
			float y = q.y * precision;
			float z = q.z * precision;
			float w = q.w * precision;

			return new Quaternion(
				x, y, z, w
			);
		}

		public static implicit operator SerializedQuaternion(Quaternion q) {
			return new SerializedQuaternion(
				q.x, q.y, q.z, q.w
			);
		}
	}
}
