namespace TordeRel.AdProvider
{
	/// <summary>
	/// What the ad implementations tell the game.
	/// </summary>
	public static class AdProvider
	{
		public static System.Action<PlayerReward> OnRewardPlayer;

		/// <summary>
		/// Given the location of the fullscreen ad that cannot be shown.
		/// </summary>
		public static System.Action<string> OnFullscreenAdNotAvailable;

		public class InAppPurchase
		{
		}

		public enum InAppPurchaseState
		{
		}
	}
}
