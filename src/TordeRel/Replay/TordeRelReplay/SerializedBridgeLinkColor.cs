/*
 * Replay record for a bridge link: batching and track flags, a link material type defaulting to
 * None, and its colour keyframes, with list capacity 128 reserved up front.
 */
using System.Collections.Generic;
using ProtoBuf;


namespace TordeRel.Replay.TordeRelReplay
{
	[ProtoContract]
	[System.Serializable]
	public class SerializedBridgeLinkColor
	{
		[ProtoMember(1)]
		public bool isBatchable;

		[ProtoMember(2)]
		public bool isTrack;

		[ProtoMember(3)]
		public BridgeLinkType bridgeLinkType;

		[ProtoMember(4)]
		public List<ColorKeyframe> colorKeyframes;

		public SerializedBridgeLinkColor() {
			isBatchable = false;
			isTrack = false;
			bridgeLinkType = BridgeLinkType.None;
			colorKeyframes = new List<ColorKeyframe>(128);
		}
	}
}
