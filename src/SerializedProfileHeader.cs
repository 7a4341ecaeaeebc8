/*
 * Tags the profile format version; Initial is both the only value and the newest.
 */
using ProtoBuf;

[ProtoContract]
[System.Serializable]
public class SerializedProfileHeader
{
	public enum Version {
		Initial = 1
	}

	public const Version newestVersion = Version.Initial;

	[ProtoMember(1)]
	public Version version = Version.Initial;
}
