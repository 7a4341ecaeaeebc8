/*
 * Replay record of a skinned mesh's blend shapes, one weight curve per shape, starting with none.
 */
using System.Collections.Generic;
using ProtoBuf;


namespace TordeRel.Replay.TordeRelReplay
{
	[ProtoContract]
	[System.Serializable]
	public class SerializedSkinnedMeshRenderer
	{
		[ProtoMember(1)]
		public List<SerializedBlendShape> blendShapes;

		public SerializedSkinnedMeshRenderer() {
			this.blendShapes = new List<SerializedBlendShape>();
		}
	}
}
