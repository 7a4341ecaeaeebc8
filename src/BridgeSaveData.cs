/*
 * A saved bridge is just the ordered list of its links, under tag 1.
 */
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;

[ProtoContract]
public class BridgeSaveData
{
	[ProtoMember(1)]
	public List<BridgeLinkSaveData> links = new List<BridgeLinkSaveData>();
}
