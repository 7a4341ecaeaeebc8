/*
 * Builds sample profile, bridge and replay data in memory and writes each to its own file as
 * length-prefixed protobuf messages, header first, then the body or bodies. It then reads every
 * file back in the same order and prints what came out. Write and Read share one framing, so a
 * file reads correctly only when Read is called with the types in the order Write was given them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using ProtoBuf.UnityDataTypes;
using TordeRel.Replay.TordeRelReplay;
using TordeRel.Replay.TordeRelReplay.Serialization;
using UnityEngine;

// The save formats' example: writes a profile, a bridge and a replay file, then reads each back.
public static class Formats
{
	/// <summary>
	/// folder is the text after the word formats in Program's input; Directory.CreateDirectory does
	/// nothing if the folder already exists.
	/// </summary>
	public static void Run(string folder)
	{
		Directory.CreateDirectory(folder);
		SerializedLevel level = new SerializedLevel { package = "1", level = "2", score = 350, isPassed = true };
		level.autosaveSerializedBridgeSavegame = new SerializedBridgeSavegame { id = "bridge", name = "autosave" };
		// The autosave is the same object as the list's only entry; the printout at the end tells
		// whether loading kept them as one.
		level.serializedBridgeSavegames.Add(level.autosaveSerializedBridgeSavegame);
		SerializedProfile profile = new SerializedProfile();
		profile.serializedLevels.Add(level);
		profile.statistics.airTime = TimeSpan.FromSeconds(3.5);
		Write(Path.Combine(folder, "profile.save"), new SerializedProfileHeader(), profile);

		BridgeSaveData bridge = new BridgeSaveData();
		bridge.links.Add(new BridgeLinkSaveData(BridgeLinkType.Wood, new Vector2(0f, 0f), new Vector2(2f, 1f), BuildTrackMode.Auto));
		Write(Path.Combine(folder, "bridge.save"), new BridgeSaveDataHeader { version = BridgeSaveDataHeader.Version.ExplicitTracks }, bridge);

		// The vehicle drives from (0, 0, 0) to (4, 2, 0) in two seconds.
		GameObjectTrack vehicle = new GameObjectTrack("Vehicle", InstanceType.Level) { firstKey = 0f, lastKey = 2f };
		// Five keyframes at half-second steps: i = 3 gives time 1.5 and position (3, 1.5, 0), and
		// i = 4 reaches (4, 2, 0) at time 2, matching lastKey.
		for (int i = 0; i <= 4; i++)
		{
			vehicle.transform.positionKeyframes.Add(new StuntsPositionKeyframe { time = i * 0.5f, value = new float3 { x = i, y = i * 0.5f } });
			vehicle.transform.rotationKeyframes.Add(new QuaternionKeyframe { time = i * 0.5f, value = Quaternion.identity });
		}
		// The second track is constructed from the first; TrackName prints any track that is not a
		// root by its root's prefabId.
		Replay replay = new Replay(new List<GameObjectTrack> { vehicle, new GameObjectTrack(vehicle) }, 0.5f);
		SerializedReplaySavegame savegame = new SerializedReplaySavegame { id = "demo", name = "Demo run", score = 4200, scoringResult = ScoringResult.Success, lastWriteTimeTicks = new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc).Ticks };
		Write(Path.Combine(folder, "demo.replay"), new ReplayHeader(), savegame, replay);

		using (Stream stream = File.OpenRead(Path.Combine(folder, "profile.save")))
		{
			// Read takes one message per call, so the header must be read before the profile even
			// when only its version is wanted.
			Console.WriteLine("profile: version " + Read<SerializedProfileHeader>(stream).version);
			SerializedProfile loaded = Read<SerializedProfile>(stream);
			int coins = 0;
			loaded.coins.Get(ref coins);
			SerializedLevel loadedLevel = loaded.serializedLevels[0];
			Console.Write(loaded + "  level " + loadedLevel.package + "-" + loadedLevel.level + " score " + loadedLevel.score + ", coins " + coins + ", air time " + loaded.statistics.airTime + ", autosave is its bridge entry: " + (loadedLevel.autosaveSerializedBridgeSavegame == loadedLevel.serializedBridgeSavegames[0]) + "\n");
		}
		using (Stream stream = File.OpenRead(Path.Combine(folder, "bridge.save")))
		{
			Console.WriteLine("bridge: version " + Read<BridgeSaveDataHeader>(stream).version);
			foreach (BridgeLinkSaveData link in Read<BridgeSaveData>(stream).links)
			{
				Console.WriteLine("  " + link.linkType + " link " + (Vector2)link.posFrom + " -> " + (Vector2)link.posTo + ", track mode " + link.isTrack);
			}
		}
		using (Stream stream = File.OpenRead(Path.Combine(folder, "demo.replay")))
		{
			Console.WriteLine("replay: version " + Read<ReplayHeader>(stream).version);
			SerializedReplaySavegame loadedSavegame = Read<SerializedReplaySavegame>(stream);
			Console.WriteLine("  " + loadedSavegame.name + ": score " + loadedSavegame.score + ", " + loadedSavegame.scoringResult);
			Replay loadedReplay = Read<Replay>(stream);
			foreach (GameObjectTrack track in loadedReplay.gameObjectTracks)
			{
				Console.WriteLine("  track " + TrackName(track) + ": keys " + track.firstKey + " to " + track.lastKey + ", " + track.transform.positionKeyframes.Count + " positions");
			}
		}
	}

	private static string TrackName(GameObjectTrack track) => track.isRoot ? "\"" + track.prefabId + "\"" : "child of \"" + track.rootTrack.prefabId + "\"";

	private static void Write(string path, params object[] values)
	{
		using (Stream stream = File.Create(path))
		{
			foreach (object value in values)
			{
				// Each value gets its length as a Base128 varint before its bytes, with field
				// number 0, which is the framing Read expects.
				Serializer.NonGeneric.SerializeWithLengthPrefix(stream, value, PrefixStyle.Base128, 0);
			}
		}
	}

	/// <summary>
	/// Reads one length-prefixed message as T and leaves the stream at the next one; the types must
	/// follow the order of the Write that made the file.
	/// </summary>
	private static T Read<T>(Stream stream) => Serializer.DeserializeWithLengthPrefix<T>(stream, PrefixStyle.Base128);
}
