/*
 * Float RGBA colour for protobuf with implicit conversions to and from Unity Color. Values are
 * copied unchanged with no clamping, so channel values above 1 survive the round trip.
 */
using UnityEngine;
using ProtoBuf;

namespace TordeRel.Replay.TordeRelReplay
{
	[ProtoContract]
	[System.Serializable]
	public struct SerializedColor {
		[ProtoMember(1)]
		public float r;

		[ProtoMember(2)]
		public float g;

		[ProtoMember(3)]
		public float b;

		[ProtoMember(4)]
		public float a;

		public SerializedColor(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color(SerializedColor c) {
			return new Color(c.r, c.g, c.b, c.a);
		}

		public static implicit operator SerializedColor(Color c) {
			return new SerializedColor(c.r, c.g, c.b, c.a);
		}
	}
}
