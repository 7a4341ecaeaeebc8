/*
 * Replay record of a UI text's content over time as string keyframes.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TordeRel.Replay.TordeRelReplay
{
	[ProtoContract]
	[System.Serializable]
	public class SerializedUiText {
		[ProtoMember(1)]
		public List<StringKeyframe> textKeyframes;

		public SerializedUiText() {
			this.textKeyframes = new List<StringKeyframe>();
		}
	}
}
