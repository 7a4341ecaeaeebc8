/*
 * Replay record of a game object's name, starting empty, and its active state over time as boolean
 * keyframes.
 */
using System.Collections.Generic;
using ProtoBuf;


namespace TordeRel.Replay.TordeRelReplay
{
	[ProtoContract]
	[System.Serializable]
	public class SerializedGameObject
	{
		[ProtoMember(1)]
		public List<BooleanKeyframe> isActiveKeyframes;

		[ProtoMember(2)]
		public string name;

		public SerializedGameObject() {
			this.isActiveKeyframes = new List<BooleanKeyframe>();
			this.name = "";
		}
	}
}
