/*
 * Protobuf contracts for values that saves need. Float16 packs a float into IEEE half-precision
 * bits, and float2 and float3 hold float pairs and triples, with float2 converting to and from
 * Vector2. HackerSafeInt splits an int into two parts plus a checksum, so an edited value is
 * caught on Get.
 */
using UnityEngine;
using ProtoBuf;

namespace ProtoBuf.UnityDataTypes
{
	[ProtoContract]
	[System.Serializable]
	public struct Float16 {
		[ProtoMember(1)]
		public ushort float16;

		public Float16(float f) {
			this.float16 = From32To16(f);
		}

		public static implicit operator float (Float16 f16) {
			return From16To32(f16.float16);
		}

		public static implicit operator Float16(float f) {
			return new Float16(f);
		}

		/// <summary>
		/// Rebiases the half exponent to float; an all-ones exponent stays infinity or NaN, and a
		/// subnormal is normalised by shifting the mantissa left until the hidden bit shows,
		/// lowering the exponent each step. E.g. for 0x3C00 the exponent bits become 0x1FC00, which
		/// shifted left 13 gives 0x3F800000, that is 1.0f.
		/// </summary>
		private static float From16To32(ushort hbits) {
			int mant = hbits & 0x03ff;
			int exp =  hbits & 0x7c00;
			if (exp == 0x7c00) {
				exp = 0x3fc00;
			} else if (exp != 0) {
				exp += 0x1c000;
			} else if (mant != 0) {
				exp = 0x1c400;
				do {
					mant <<= 1;
					exp -= 0x0400;
				} while ((mant & 0x0400) == 0);
				mant &= 0x03ff;
			}

			return System.BitConverter.ToSingle(
				System.BitConverter.GetBytes(
					((hbits & 0x8000) << 16) | ((exp | mant) << 13)),
				0
				);
		}

		/// <summary>
		/// Adding 0x1000 before dropping 13 mantissa bits rounds to nearest; e.g. 1.0f, 0x3F800000,
		/// rounds to 0x3F801000, and minus 0x38000000 shifted right 13 gives 0x3C00. Magnitudes of
		/// 65536 or more become infinity, and tiny ones become signed zero.
		/// </summary>
		private static ushort From32To16(float fval) {
			int fbits = System.BitConverter.ToInt32(System.BitConverter.GetBytes(fval), 0);
			int sign = (fbits >> 16) & 0x8000;
			int val = (fbits & 0x7fffffff) + 0x1000; // Round

			if (val >= 0x47800000) { // might be or become NaN/Inf
				if ((fbits & 0x7fffffff) >= 0x47800000) // is or must become Nan/INf
				{
					if (val < 0x7f800000) { // was value but too large
						return (ushort) (sign | 0x7c00); // make it INF
					}

					return (ushort) (sign | 0x7c00 | (fbits & 0x007fffff) >> 13); // remains Nan
				}

				return (ushort) (sign | 0x7bff); // too large, but finite (saturate value!)
			}

			if (val >= 0x38800000) { // Increment exponent
				return (ushort) (sign | (val - 0x38000000) >> 13);
			}

			if (val < 0x33000000) { // too small to represent
				return (ushort) (sign);
			}

			val = (fbits & 0x7fffffff) >> 23;
			return (ushort) (sign | ((fbits & 0x7fffff | 0x800000) + (0x800000 >> val - 102) >> (126 - val)));
		}
	}

	[ProtoContract]
	[System.Serializable]
	public class float2 {
		[ProtoMember(1)]
		public float x {get; set;}

		[ProtoMember(2)]
		public float y {get; set;}

		public float2() {
			this.x = 0.0f;
			this.y = 0.0f;
		}

		public float2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2(float2 v) {
			return new Vector3(v.x, v.y);
		}

		public static implicit operator float2(Vector2 v) {
			return new float2(v.x, v.y);
		}
	}

	[ProtoContract]
	[System.Serializable]
	public class float3 {
		[ProtoMember(1)]
		public float x {get; set;}

		[ProtoMember(2)]
		public float y {get; set;}

		[ProtoMember(3)]
		public float z {get; set;}

		public float3() {
			this.x = 0.0f;
			this.y = 0.0f;
			this.z = 0.0f;
		}
	}

	// Hacker protection for savegames
	[ProtoContract]
	[System.Serializable]
	public class HackerSafeInt
	{
		[ProtoMember(1)]
		public int i1;

		[ProtoMember(2)]
		public int i2;

		[ProtoMember(3)]
		public int checksum;

		public HackerSafeInt()
		{
			Set(0);
		}

		public HackerSafeInt(int intValue)
		{
			Set(intValue);
		}

		/// <summary>
		/// On a checksum mismatch returns false and leaves intValue untouched.
		/// </summary>
		public bool Get(ref int intValue)
		{
			if (checksum != _ComputeChecksum()) {
				return false;
			}

			intValue = GetCurrentValue();
			return true;
		}

		private int GetCurrentValue()
		{
			return i1 + i2;
		}

		/// <summary>
		/// Draws a fresh random i1 and stores i2 = value - i1 with wrapping int arithmetic, so the
		/// sum in Get restores the value; e.g. Set(100) with i1 7 gives i2 93.
		/// </summary>
		public void Set(int intValue)
		{
			i1 = _RandomInt();
			i2 = intValue - i1;
			checksum = _ComputeChecksum();	
		}

		private int _ComputeChecksum()
		{
			return i1 ^ i2 ^ 703710;
		}

		private int _RandomInt()
		{
			return Random.Range(int.MinValue, int.MaxValue);
		}
	}
}
