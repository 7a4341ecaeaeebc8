/*
 * Records for one level package whether the player has unlocked it.
 */
using System;
using ProtoBuf;

[ProtoContract]
[System.Serializable]
public class SerializedLevelPackage
{
	[ProtoMember(1)]
	public string package;

	[ProtoMember(2)]
	public bool isUnlocked;
}
