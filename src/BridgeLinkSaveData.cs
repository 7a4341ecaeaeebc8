/*
 * Holds one bridge link for protobuf save files: its material type, its two end points and its
 * track mode. Each is stored under a fixed tag number, which must stay unchanged once files
 * written with it exist.
 */
using UnityEngine;
using ProtoBuf;
using ProtoBuf.UnityDataTypes;
using TordeRel;
using BooleanKeyframe = TordeRel.Replay.TordeRelReplay.BooleanKeyframe;

[ProtoContract]
[System.Serializable]
public class BridgeLinkSaveData
{
	// empty constructur is needed for serialization framework
	public  BridgeLinkSaveData(){}
	
	/// <summary>
	/// The Vector2 end points become float2 through that type's implicit conversion.
	/// </summary>
	public BridgeLinkSaveData(BridgeLinkType _type, Vector2 _posFrom, Vector2 _posTo, BuildTrackMode _isTrack )
	{
		linkType = _type;
		posFrom = _posFrom;
		posTo = _posTo;
		isTrack = _isTrack;
	}
	
	[ProtoMember(1)]
	public BridgeLinkType linkType { get; set; }

	[ProtoMember(2)]
	public float2 posFrom { get; set; }

	[ProtoMember(3)]
	public float2 posTo { get; set; }

	[ProtoMember(4)]
	public BuildTrackMode isTrack { get; set; }
}
