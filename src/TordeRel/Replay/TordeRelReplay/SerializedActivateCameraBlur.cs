/*
 * Records over replay time when camera blur was on or off, as a list of boolean keyframes.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TordeRel.Replay.TordeRelReplay {

	[ProtoContract]
	[System.Serializable]
	public class SerializedActivateCameraBlur {

		[ProtoMember(1)]
		public List<BooleanKeyframe> isBlurredKeyframes;

		public SerializedActivateCameraBlur() {
			this.isBlurredKeyframes = new List<BooleanKeyframe>();
		}

	}

}
