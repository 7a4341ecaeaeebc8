using System.IO;
using ProtoBuf;
using UnityEngine;

namespace TordeRel.Replay
{
	using TordeRel.Replay.TordeRelReplay.Serialization;

	/// <summary>
	/// Reads saved replays: `folder/id.replay` holds a ReplayHeader, the SerializedReplaySavegame and
	/// the Replay, each with a Base128 length prefix.
	/// </summary>
	public class ReplaySavegameStorage : InitializationBehaviour
	{
		public string folder = "Replays";

		public event System.Action Loaded;

		public ReplaySavegame Load(string id)
		{
			// The id is used as is; a relative folder resolves against the current directory.
			string path = Path.Combine(folder, id + ".replay");
			if (!File.Exists(path))
			{
				Debug.Log("ReplaySavegameStorage: no replay " + StringHelper.Quoted(path));
				// A missing file gives null rather than an exception; a malformed one throws
				// before Loaded is raised.
				return null;
			}
			ReplaySavegame replaySavegame;
			using (Stream stream = File.OpenRead(path))
			{
				// Read only to move past it; its version is not checked.
				Serializer.DeserializeWithLengthPrefix<ReplayHeader>(stream, PrefixStyle.Base128);
				SerializedReplaySavegame serializedReplaySavegame = Serializer.DeserializeWithLengthPrefix<SerializedReplaySavegame>(stream, PrefixStyle.Base128);
				replaySavegame = new ReplaySavegame(serializedReplaySavegame, Serializer.DeserializeWithLengthPrefix<Replay>(stream, PrefixStyle.Base128));
			}
			Debug.Log("ReplaySavegameStorage: loaded " + StringHelper.Quoted(path) + ", score " + replaySavegame.score);
			if (this.Loaded != null)
			{
				this.Loaded();
			}
			return replaySavegame;
		}
	}
}
