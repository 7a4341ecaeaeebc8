/// <summary>
/// A package of levels.
/// </summary>
public class LevelPackage
{
	public int index;
}
