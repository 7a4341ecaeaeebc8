/*
 * Replay record of a transform as separate position, rotation and scale keyframe lists. The
 * capacities 256, 256 and 32 only reserve space and do not cap how many keyframes can be added.
 */
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.UnityDataTypes;

namespace TordeRel.Replay.TordeRelReplay
{
	[ProtoContract]
	[System.Serializable]
	public class SerializedTransform
	{
		[ProtoMember(1)]
		public List<StuntsPositionKeyframe> positionKeyframes;

		[ProtoMember(2)]
		public List<QuaternionKeyframe> rotationKeyframes;

		[ProtoMember(3)]
		public List<Vector3Keyframe> scaleKeyframes;

		public SerializedTransform() {
			this.positionKeyframes = new List<StuntsPositionKeyframe>(256);
			this.rotationKeyframes = new List<QuaternionKeyframe>(256);
			this.scaleKeyframes    = new List<Vector3Keyframe>(32);
		}
	}
}
