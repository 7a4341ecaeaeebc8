namespace TordeRel
{
	/// <summary>
	/// Holds the current value of something that the game plays, such as the level.
	/// </summary>
	public interface IBinding<T>
	{
		T Data { get; set; }
	}
}
