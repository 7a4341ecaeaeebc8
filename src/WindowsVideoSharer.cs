using TordeRel;

/// <summary>
/// The Windows build's sharer: the replay video is saved to replayPath, set in the inspector.
/// </summary>
public class WindowsVideoSharer : InitializationBehaviour
{
	public string replayPath;
}
