/*
 * Saved bridge entry: id, display name and last write time as ticks.
 */
using ProtoBuf;

[ProtoContract]
public class SerializedBridgeSavegame
{
	[ProtoMember(1)]
	public string id;
	
	[ProtoMember(2)]
	public string name;
	
	[ProtoMember(3)]
	public long   lastWriteTimeTicks;
}
