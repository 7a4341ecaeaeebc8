namespace TordeRel.AdProvider
{
	/// <summary>
	/// A reward that an ad network gives the player: this award and the running total.
	/// </summary>
	public class PlayerReward
	{
		public readonly string kind;

		public readonly int credits;

		public readonly int totalCredits;

		public PlayerReward(string kind, int credits, int totalCredits)
		{
			this.kind = kind;
			this.credits = credits;
			this.totalCredits = totalCredits;
		}
	}
}
