/*
 * A time-stamped on/off value; lists of these record when flags such as active, enabled or blurred
 * change during a replay.
 */
using System;
using ProtoBuf;
using Vector3 = UnityEngine.Vector3;
using Vector4 = UnityEngine.Vector4;
using Quaternion = UnityEngine.Quaternion;
using AnimationCurve = UnityEngine.AnimationCurve;
using Keyframe = UnityEngine.Keyframe;

namespace TordeRel.Replay.TordeRelReplay
{
	[ProtoContract]
	[System.Serializable]
	public struct BooleanKeyframe {
		[ProtoMember(1)]
		public float time;

		[ProtoMember(2)]
		public bool value;
	}

}
