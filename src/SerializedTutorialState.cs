/*
 * Marks, per level id, whether its tutorial has been finished.
 */
using System;
using ProtoBuf;

[ProtoContract]
[System.Serializable]
public class SerializedTutorialState
{
	[ProtoMember(1)]
	public string levelId;

	[ProtoMember(2)]
	public bool isTutorialFinished;
}
