/*
 * Weight of one blend shape over replay time; a skinned mesh record keeps one of these per shape.
 */
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.UnityDataTypes;


namespace TordeRel.Replay.TordeRelReplay
{
	[ProtoContract]
	[System.Serializable]
	public class SerializedBlendShape
	{
		[ProtoMember(1)]
		public List<FloatKeyframe> weightKeyframes;

		public SerializedBlendShape() {
			this.weightKeyframes = new List<FloatKeyframe>();
		}
	}
}
