/*
 * Pairs a loaded savegame entry with its Replay and reads the score and write time from the entry.
 */
using System;

namespace TordeRel.Replay
{
	using TordeRel.Replay.TordeRelReplay.Serialization;

	/// <summary>
	/// A saved replay, loaded: its savegame entry and its replay.
	/// </summary>
	public class ReplaySavegame
	{
		public readonly SerializedReplaySavegame serializedReplaySavegame;

		public readonly Replay replay;

		public ReplaySavegame(SerializedReplaySavegame serializedReplaySavegame, Replay replay)
		{
			this.serializedReplaySavegame = serializedReplaySavegame;
			this.replay = replay;
		}

		public int score
		{
			get
			{
				return serializedReplaySavegame.score;
			}
		}

		public DateTime lastWriteTime
		{
			get
			{
				// The entry stores the time as ticks; they are read back as UTC.
				return new DateTime(serializedReplaySavegame.lastWriteTimeTicks, DateTimeKind.Utc);
			}
		}
	}
}
