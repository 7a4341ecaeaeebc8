/*
 * Byte RGBA colour for protobuf, converting losslessly to and from Color32 and, with scaling, to
 * and from float Color.
 */
using UnityEngine;
using ProtoBuf;

namespace TordeRel.Replay.TordeRelReplay
{
	[ProtoContract]
	[System.Serializable]
	public struct SerializedColor32 {
		[ProtoMember(1)]
		public byte r;

		[ProtoMember(2)]
		public byte g;

		[ProtoMember(3)]
		public byte b;

		[ProtoMember(4)]
		public byte a;

		public SerializedColor32(byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator SerializedColor32(Color32 c) {
			return new SerializedColor32(c.r, c.g, c.b, c.a);
		}

		public static implicit operator Color32(SerializedColor32 c) {
			return new Color32(c.r, c.g, c.b, c.a);
		}

		/// <summary>
		/// Each byte is divided by 255, so 51 becomes 0.2 and 255 becomes 1.
		/// </summary>
		public static implicit operator Color(SerializedColor32 c) {
			float factor = 1.0f / 255.0f;
			return new Color(
				c.r * factor,
				c.g * factor,
				c.b * factor,
				c.a * factor
			);
		}

		/// <summary>
		/// Channels are clamped to 0..1 before scaling and rounding, so 1.2 gives 255, -0.1 gives 0
		/// and 0.2 gives 51.
		/// </summary>
		public static implicit operator SerializedColor32(Color c) {
			return new SerializedColor32(
				(byte)Mathf.RoundToInt(Mathf.Clamp01(c.r) * 255.0f),
				(byte)Mathf.RoundToInt(Mathf.Clamp01(c.g) * 255.0f),
				(byte)Mathf.RoundToInt(Mathf.Clamp01(c.b) * 255.0f),
				(byte)Mathf.RoundToInt(Mathf.Clamp01(c.a) * 255.0f)
			);
		}
	}
}
