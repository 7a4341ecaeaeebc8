/// <summary>
/// A level of a level package.
/// </summary>
public class Level
{
	public LevelPackage levelPackage;

	public int index;
}
