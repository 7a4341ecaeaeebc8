/*
 * Holds the player's settings as mutable option objects; automatic video recording starts enabled.
 */
using TordeRel;

/// <summary>
/// The player's options.
/// </summary>
public class Options : InitializationBehaviour
{
	public BoolOption isAutomaticVideoRecordingEnabled = new BoolOption(true);

	public class BoolOption
	{
		public bool value;

		public BoolOption(bool value)
		{
			this.value = value;
		}
	}
}
