/*
 * Load asks ReplaySavegameStorage for the entry with that id, puts its replay into the
 * ReplayPlayer without starting it, then raises Loaded with the savegame.
 */
using System.Collections;

namespace TordeRel.Replay
{
	/// <summary>
	/// Loads a saved replay and hands it to the replay player.
	/// </summary>
	public class ReplaySavegameLoader : InitializationBehaviour
	{
		private ReplaySavegameStorage replaySavegameStorage;

		private ReplayPlayer replayPlayer;

		public event System.Action<ReplaySavegame> Loaded;

		protected override IEnumerable AwakeEx()
		{
			yield return WaitAll(base.AwakeEx(), GetService(out replaySavegameStorage), GetService(out replayPlayer));
		}

		public void Load(string id)
		{
			ReplaySavegame replaySavegame = replaySavegameStorage.Load(id);
			// When storage gives null, the player keeps its previous replay and Loaded is not
			// raised.
			if (replaySavegame == null)
			{
				return;
			}
			replayPlayer.replay = replaySavegame.replay;
			if (this.Loaded != null)
			{
				this.Loaded(replaySavegame);
			}
		}
	}
}
