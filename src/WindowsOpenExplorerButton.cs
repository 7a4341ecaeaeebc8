/*
 * A button that opens Windows Explorer with the WindowsVideoSharer's replay file selected.
 */
using System.Collections;
using TordeRel;
using UnityEngine;

public class WindowsOpenExplorerButton : Button
{
	private WindowsVideoSharer windowsVideoSharer;

	protected override IEnumerable AwakeEx()
	{
		yield return WaitAll(base.AwakeEx(), GetService(out windowsVideoSharer));
	}

	protected override void OnClicked()
	{
		// Slashes become backslashes and quotes are removed so the path fits inside the quoted
		// /select argument. For example, C:/a/b.mp4 becomes C:\a\b.mp4.
		string path = windowsVideoSharer.replayPath.Replace("/", "\\").Replace("\"", string.Empty);
		Debug.Log("Try to open: explorer.exe /select,\"" + path + "\"");
		System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + path + "\"");
	}
}
