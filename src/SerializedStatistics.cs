/*
 * Running gameplay totals kept in the profile; all counters start at zero and airTime at an empty
 * TimeSpan.
 */
using System;
using ProtoBuf;

[ProtoContract]
[System.Serializable]
public class SerializedStatistics
{
	[ProtoMember(1)]
	public int flips = 0;
	[ProtoMember(2)]
	public int pickupDestructions = 0;
	[ProtoMember(3)]
	public int collectedGreenStars = 0;
	[ProtoMember(4)]
	public int destructionScore = 0;
	[ProtoMember(5)]
	public int redExplosiveBarrelsDestroyed = 0;
	[ProtoMember(6)]
	public TimeSpan airTime = new TimeSpan(0);
}
