namespace TordeRel
{
	/// <summary>
	/// A clickable object of the scene: Unity's OnMouseUpAsButton message becomes OnClicked.
	/// </summary>
	public abstract class Button : InitializationBehaviour
	{
		protected abstract void OnClicked();

		private void OnMouseUpAsButton()
		{
			OnClicked();
		}
	}
}
