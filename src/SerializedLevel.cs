/*
 * Per-level progress in a profile: score, collected unlock items and passed flag, plus the
 * autosave, the bridge saves and the replay saves.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
[System.Serializable]
public class SerializedLevel
{
	[ProtoMember(1)]
	public string package;

	[ProtoMember(2)]
	public string level;

	[ProtoMember(3)]
	public int    score;

	[ProtoMember(4)]
	public int    collectedUnlockItems;

	[ProtoMember(5)]
	public bool   isPassed;

	/// <summary>
	/// AsReference makes protobuf-net keep object identity, so an autosave that is also in the
	/// saves list reads back as one shared instance.
	/// </summary>
	[ProtoMember(10, AsReference=true)]
	public SerializedBridgeSavegame   autosaveSerializedBridgeSavegame;


	[ProtoMember(11, AsReference=true)]
	public List<SerializedBridgeSavegame>   serializedBridgeSavegames = new List<SerializedBridgeSavegame>();

	[ProtoMember(20, AsReference=true)]
	public List<SerializedReplaySavegame> serializedReplaySavegames = new List<SerializedReplaySavegame> ();
}
