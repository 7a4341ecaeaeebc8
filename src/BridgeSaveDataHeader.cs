/*
 * Carries the format version of a bridge save under tag 21; enum members are stored by number, so
 * existing values must stay fixed.
 */
using ProtoBuf;

[ProtoContract]
public class BridgeSaveDataHeader
{
	private const Version currentVersion = Version.Initial;
	private const Version minimalSupportedVersion = Version.Initial;

	[ProtoMember(21)]
	public Version version;

	public enum Version
	{
		Initial = 1,
		Older = 3,
		Old = 4,
		ExplicitTracks = 5,
	}
}
