/*
 * Player profile root: level packages and levels, statistics, tutorial states and counters, each
 * counter wrapped in HackerSafeInt so that tampering shows as a failed Get. A new profile starts
 * with 100 coins and every other counter at 0.
 */
using System.Collections.Generic;
using ProtoBuf;
using UnityDataTypes = ProtoBuf.UnityDataTypes;

[ProtoContract]
[System.Serializable]
public class SerializedProfile
{
	[ProtoMember(1)]
	public List<SerializedLevelPackage> serializedLevelPackages = new List<SerializedLevelPackage>();

	[ProtoMember(2)]
	public List<SerializedLevel> serializedLevels = new List<SerializedLevel>();

	[ProtoMember(3)]
	public UnityDataTypes.HackerSafeInt coins = new UnityDataTypes.HackerSafeInt(100);

	[ProtoMember(4)]
	public UnityDataTypes.HackerSafeInt coinPackagesPurchased = new UnityDataTypes.HackerSafeInt(0);

	[ProtoMember(5)]
	public UnityDataTypes.HackerSafeInt coinsPurchased = new UnityDataTypes.HackerSafeInt(0);

	[ProtoMember(6)] 
	public UnityDataTypes.HackerSafeInt isFullVersion = new UnityDataTypes.HackerSafeInt(0);

	[ProtoMember(8)]
	public SerializedStatistics statistics = new SerializedStatistics();

	[ProtoMember(9)]
	public List<SerializedTutorialState> tutorialStates = new List<SerializedTutorialState>();

	[ProtoMember(10)]
	public UnityDataTypes.HackerSafeInt offerwallReceivedCount = new UnityDataTypes.HackerSafeInt(0);

	/// <summary>
	/// Per-key totals, keyed by string, each value checked the same way as the single counters.
	/// </summary>
	[ProtoMember(12)]
	public Dictionary<string, UnityDataTypes.HackerSafeInt> totalOfferwallCoins = new Dictionary<string, UnityDataTypes.HackerSafeInt>();

	[ProtoMember(13)]
	public UnityDataTypes.HackerSafeInt ratingButtonClicked = new UnityDataTypes.HackerSafeInt(0);

	/// <summary>
	/// Lists the levels one per line with a two-wide right-aligned index, so index 3 gives " 3: ";
	/// SerializedLevel has no ToString of its own, so the rest of each line is its type name.
	/// </summary>
	public override string ToString()
	{
		string debugText = "";

		for(int levelIndex = 0; levelIndex < this.serializedLevels.Count; levelIndex++) {
			debugText += string.Format(
				"{0,2}",
				levelIndex
			) + ": " + this.serializedLevels[levelIndex].ToString() + "\n";
		}

		return debugText;
	}
}
