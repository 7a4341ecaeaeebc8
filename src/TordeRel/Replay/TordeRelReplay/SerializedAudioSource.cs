/*
 * Replay record for an audio source: the audio item name, whether it loops, and pitch and volume
 * over time as float keyframes, with both lists starting empty.
 */
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.UnityDataTypes;

namespace TordeRel.Replay.TordeRelReplay {

	[ProtoContract]
	[System.Serializable]
	public class SerializedAudioSource {

		[ProtoMember(1)]
		public string audioItem;

		[ProtoMember(2)]
		public List<FloatKeyframe> pitchKeyframes;

		[ProtoMember(3)]
		public List<FloatKeyframe> volumeKeyframes;

		[ProtoMember(4)]
		public bool isLooping;

		public SerializedAudioSource() {
			this.pitchKeyframes  = new List<FloatKeyframe>();
			this.volumeKeyframes = new List<FloatKeyframe>();
		}

	}

}
