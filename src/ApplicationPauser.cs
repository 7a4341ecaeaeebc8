using UnityEngine;

/// <summary>
/// Pauses and resumes the game's time, as around a fullscreen ad.
/// </summary>
public static class ApplicationPauser
{
	public static void Unpause(bool force)
	{
		Time.timeScale = 1f;
	}
}
