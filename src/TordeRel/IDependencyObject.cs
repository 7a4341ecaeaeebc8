namespace TordeRel
{
	/// <summary>
	/// An object whose state others show or depend on; Changed tells them to look again.
	/// </summary>
	public interface IDependencyObject
	{
		event System.Action<IDependencyObject> Changed;
	}
}
