/*
 * Replay record of a renderer: its enabled state over time, its lightmap index and its lightmap
 * scale-offset in half precision.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;


namespace TordeRel.Replay.TordeRelReplay
{
	[ProtoContract]
	[System.Serializable]
	public class SerializedRenderer
	{
		[ProtoMember(1)]
		public List<BooleanKeyframe> isEnabledKeyframes;

		/// <summary>
		/// The DefaultValue must match the constructor's 65535, so that an omitted field reads back
		/// as the same value.
		/// </summary>
		[ProtoMember(2), DefaultValue(65535)]
		public int lightmapIndex;

		[ProtoMember(3)]
		public SerializedVector4 lightmapScaleOffset;

		public SerializedRenderer() {
			this.isEnabledKeyframes = new List<BooleanKeyframe>();
			this.lightmapIndex = 65535;
		}
	}
}
