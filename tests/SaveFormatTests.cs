using System;
using System.IO;
using ProtoBuf;
using ProtoBuf.UnityDataTypes;
using TordeRel.Replay.TordeRelReplay;
using TordeRel.Replay.TordeRelReplay.Serialization;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveFormatTests
{
	// Writes each value length-prefixed into one stream, as the game's save files are, and reads them back.
	private static MemoryStream Write(params object[] values)
	{
		MemoryStream stream = new MemoryStream();
		foreach (object value in values)
		{
			Serializer.NonGeneric.SerializeWithLengthPrefix(stream, value, PrefixStyle.Base128, 0);
		}
		// Rewound so the first Read starts at the first record.
		stream.Position = 0;
		return stream;
	}

	private static T Read<T>(Stream stream) => Serializer.DeserializeWithLengthPrefix<T>(stream, PrefixStyle.Base128);

	[Fact]
	public void ProfileRoundTripKeepsItsContentsAndTheSharedAutosaveEntry()
	{
		SerializedProfile profile = new SerializedProfile();
		profile.serializedLevelPackages.Add(new SerializedLevelPackage { package = "p1", isUnlocked = true });
		SerializedBridgeSavegame autosave = new SerializedBridgeSavegame { id = "a", name = "auto", lastWriteTimeTicks = 42 };
		SerializedLevel level = new SerializedLevel { package = "p1", level = "l3", score = 120, isPassed = true, autosaveSerializedBridgeSavegame = autosave };
		level.serializedBridgeSavegames.Add(new SerializedBridgeSavegame { id = "b" });
		// The autosave is the same object as the second entry; Assert.Same checks the loaded one
		// is shared, not a copy.
		level.serializedBridgeSavegames.Add(autosave);
		level.serializedReplaySavegames.Add(new SerializedReplaySavegame { id = "r", score = 77, scoringResult = ScoringResult.Success });
		profile.serializedLevels.Add(level);
		profile.statistics.airTime = TimeSpan.FromSeconds(12.5);
		profile.tutorialStates.Add(new SerializedTutorialState { levelId = "l3", isTutorialFinished = true });
		profile.totalOfferwallCoins["wall"] = new HackerSafeInt(30);

		Stream stream = Write(new SerializedProfileHeader(), profile);
		Assert.Equal(SerializedProfileHeader.Version.Initial, Read<SerializedProfileHeader>(stream).version);
		SerializedProfile loaded = Read<SerializedProfile>(stream);

		Assert.True(loaded.serializedLevelPackages[0].isUnlocked);
		SerializedLevel loadedLevel = loaded.serializedLevels[0];
		Assert.Equal(120, loadedLevel.score);
		Assert.Same(loadedLevel.serializedBridgeSavegames[1], loadedLevel.autosaveSerializedBridgeSavegame);
		Assert.Equal(42, loadedLevel.autosaveSerializedBridgeSavegame.lastWriteTimeTicks);
		Assert.Equal(ScoringResult.Success, loadedLevel.serializedReplaySavegames[0].scoringResult);
		Assert.Equal(TimeSpan.FromSeconds(12.5), loaded.statistics.airTime);
		Assert.True(loaded.tutorialStates[0].isTutorialFinished);
		int coins = 0;
		Assert.True(loaded.totalOfferwallCoins["wall"].Get(ref coins));
		Assert.Equal(30, coins);
		// The expected text is exact, including the leading space and the newline.
		Assert.Equal(" 0: SerializedLevel\n", loaded.ToString());
	}

	[Fact]
	public void BridgeRoundTripKeepsLinksBuiltFromVector2()
	{
		BridgeSaveData bridge = new BridgeSaveData();
		// Built from Vector2, and posFrom converts back to Vector2 when read.
		bridge.links.Add(new BridgeLinkSaveData(BridgeLinkType.Steel, new Vector2(1.5f, -2f), new Vector2(3f, 4.25f), BuildTrackMode.Track));

		Stream stream = Write(new BridgeSaveDataHeader { version = BridgeSaveDataHeader.Version.ExplicitTracks }, bridge);
		Assert.Equal(BridgeSaveDataHeader.Version.ExplicitTracks, Read<BridgeSaveDataHeader>(stream).version);
		BridgeLinkSaveData link = Read<BridgeSaveData>(stream).links[0];

		Assert.Equal(BridgeLinkType.Steel, link.linkType);
		Assert.Equal(BuildTrackMode.Track, link.isTrack);
		Vector2 from = link.posFrom;
		Assert.Equal((1.5f, -2f), (from.x, from.y));
		Assert.Equal((3f, 4.25f), (link.posTo.x, link.posTo.y));
	}

	[Fact]
	public void ReplayRoundTripKeepsSharedRootsNaNKeysKeyframesAndLightmapDefault()
	{
		GameObjectTrack root = new GameObjectTrack("Vehicle", InstanceType.Level) { firstKey = 0f, lastKey = 1f };
		root.transform.positionKeyframes.Add(new StuntsPositionKeyframe { time = 1f, value = new float3 { x = 1.234567f, y = 2f, z = -3f } });
		root.transform.rotationKeyframes.Add(new QuaternionKeyframe { time = 1f, value = new Quaternion(0f, 0.7071068f, 0f, 0.7071068f) });
		root.transform.scaleKeyframes.Add(new Vector3Keyframe { time = 1f, value = new Vector3(1.1f, 2f, 3f) });
		root.audioSource.volumeKeyframes.Add(new FloatKeyframe { time = 0.5f, value = 0.25f });
		root.bridgeLinkColor.colorKeyframes.Add(new ColorKeyframe { time = 0.5f, value = new Color(0.1f, 0.2f, 0.3f, 1f) });
		root.uiText.textKeyframes.Add(new StringKeyframe { time = 0.5f, value = "Flip!" });
		root.particleSystem.particlesKeyframes.Add(new ParticlesKeyframe { time = 0.5f, value = new System.Collections.Generic.List<SerializedParticle> { new SerializedParticle { size = 0.3333f, color = new Color(1f, 0.5f, 0f, 1f) } } });
		// 65535 must come back unchanged.
		root.renderer.lightmapIndex = 65535;
		// The child has no keyframes; after the round trip its lastKey is NaN and rootTrack is the
		// loaded root itself.
		GameObjectTrack child = new GameObjectTrack(root);
		Replay replay = new Replay(new System.Collections.Generic.List<GameObjectTrack> { root, child }, 0.1f);

		Stream stream = Write(new ReplayHeader(), replay);
		Assert.Equal(ReplayHeader.Version.Initial, Read<ReplayHeader>(stream).version);
		Replay loaded = Read<Replay>(stream);

		GameObjectTrack loadedRoot = loaded.gameObjectTracks[0];
		GameObjectTrack loadedChild = loaded.gameObjectTracks[1];
		Assert.Same(loadedRoot, loadedChild.rootTrack);
		Assert.False(loadedChild.hasKeyframes);
		Assert.True(float.IsNaN(loadedChild.lastKey));
		Assert.Equal(1f, loadedRoot.lastKey);
		// Positions come back exactly; rotation, scale and particle size only within the
		// tolerances below.
		Assert.Equal(1.234567f, loadedRoot.transform.positionKeyframes[0].value.x);
		Quaternion rotation = loadedRoot.transform.rotationKeyframes[0].value;
		Assert.Equal(0.7071068f, rotation.y, 0.0001f);
		Vector3 scale = loadedRoot.transform.scaleKeyframes[0].value;
		Assert.Equal(1.1f, scale.x, 0.001f);
		Assert.Equal(0.25f, loadedRoot.audioSource.volumeKeyframes[0].value);
		Assert.Equal(0.2f, loadedRoot.bridgeLinkColor.colorKeyframes[0].value.g);
		Assert.Equal("Flip!", loadedRoot.uiText.textKeyframes[0].value);
		SerializedParticle particle = loadedRoot.particleSystem.particlesKeyframes[0].value[0];
		Assert.Equal(0.3333f, particle.size, 0.0002f);
		// Stored as a byte: 0.5 × 255 = 127.5, rounded to 128.
		Assert.Equal(128, particle.color.g);
		Assert.Equal(65535, loadedRoot.renderer.lightmapIndex);
	}

	[Fact]
	public void HackerSafeIntRefusesTamperedValues()
	{
		HackerSafeInt coins = new HackerSafeInt(1234);
		int value = 0;
		Assert.True(coins.Get(ref value));
		Assert.Equal(1234, value);

		// Changing any one of i1, i2 or checksum must make Get fail.
		foreach (Action<HackerSafeInt> tamper in new Action<HackerSafeInt>[] { c => c.i1++, c => c.i2--, c => c.checksum ^= 1 })
		{
			HackerSafeInt tampered = new HackerSafeInt(1234);
			tamper(tampered);
			int target = 5;
			Assert.False(tampered.Get(ref target));
			// A failed Get leaves the target untouched.
			Assert.Equal(5, target);
		}
	}

	[Fact]
	public void Float16RoundsSaturatesAndKeepsSpecialValues()
	{
		// Half precision near 1 steps by 2^-10 = 0.0009765625: 1.0004 rounds down to 1, 1.0007 up
		// to one step.
		Assert.Equal(1f, (float)new Float16(1.0004f));
		Assert.Equal(1.0009765625f, (float)new Float16(1.0007f));
		// 65519 rounds to the largest finite half, 65504; 1e6 becomes infinity.
		Assert.Equal(65504f, (float)new Float16(65519f));
		Assert.Equal(-65504f, (float)new Float16(-65519f));
		Assert.Equal(float.PositiveInfinity, (float)new Float16(1e6f));
		Assert.Equal(float.NegativeInfinity, (float)new Float16(float.NegativeInfinity));
		Assert.True(float.IsNaN(new Float16(float.NaN)));
		// 2^-24 and 2^-15 are kept as subnormals; 1e-9 goes to 0.
		Assert.Equal(5.9604645e-8f, (float)new Float16(5.9604645e-8f));
		Assert.Equal(6.1035156e-5f * 0.5f, (float)new Float16(6.1035156e-5f * 0.5f));
		Assert.Equal(0f, (float)new Float16(1e-9f));
	}

	[Fact]
	public void Color32ClampsAndRoundsAndQuaternionIsNormalised()
	{
		SerializedColor32 color = new Color(0.5f, 1.2f, -0.3f, 0.2f);
		// 0.5 × 255 = 127.5 gives 128, 1.2 clamps to 255, -0.3 to 0, and 0.2 × 255 = 51.
		Assert.Equal((128, 255, 0, 51), ((int)color.r, (int)color.g, (int)color.b, (int)color.a));
		// Reading back gives 128/255, not 0.5.
		Assert.Equal(128f / 255f, ((Color)color).r);

		Quaternion q = new SerializedQuaternion(0f, 0f, 0f, 2f);
		// (0, 0, 0, 2) is normalised to w 1.
		Assert.Equal(1f, q.w);
		SerializedQuaternion packed = new Quaternion(3f, 0f, 4f, 0f);
		// (3, 0, 4, 0) normalises to (0.6, 0, 0.8, 0); × 32767 gives 19660.2 and 26213.6, rounded
		// to 19660 and 26214.
		Assert.Equal((19660, 0, 26214, 0), ((int)packed.x, (int)packed.y, (int)packed.z, (int)packed.w));
	}
}
