/*
 * Colour of the vehicle collision effects material over replay time, kept as colour keyframes
 * starting empty.
 */
using System.Collections.Generic;
using ProtoBuf;


namespace TordeRel.Replay.TordeRelReplay
{
	[ProtoContract]
	[System.Serializable]
	public class SerializedVehicleCollisionEffectsMaterialColor
	{
		[ProtoMember(1)]
		public List<ColorKeyframe> colorKeyframes;

		public SerializedVehicleCollisionEffectsMaterialColor() {
			this.colorKeyframes = new List<ColorKeyframe>();
		}
	}
}
