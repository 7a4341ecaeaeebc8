using System;
using System.IO;
using TordeRel;
using UnityEngine;

/// <summary>
/// Starts each test on an empty scene, with no services, and captures what the scripts log.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected readonly StringWriter log = new StringWriter();

	protected SceneTest()
	{
		Console.SetOut(log);
		Engine.Reset();
		ServiceRegistry.Clear();
		Everyplay.StopRecording();
	}

	public void Dispose()
	{
		Engine.Reset();
		Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.PlayFrame();
		}
	}
}
