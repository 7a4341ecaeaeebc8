using System.Collections;
using TordeRel;
using TordeRel.Coroutines.CustomCoroutines;
using UnityEngine;
using Xunit;

public class RuntimeTests : SceneTest
{
	/// <summary>A service that takes a second to initialize.</summary>
	public class SlowService : InitializationBehaviour
	{
		protected override IEnumerable AwakeEx()
		{
			// Still waiting after 7 frames, done after 9.
			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>Waits for SlowService, and counts its enables.</summary>
	public class Dependent : InitializationBehaviour
	{
		public SlowService slowService;

		public int enables;

		protected override IEnumerable AwakeEx()
		{
			yield return WaitAll(base.AwakeEx(), GetService(out slowService));
		}

		protected override void OnEnableEx()
		{
			enables++;
		}

		public int steps;

		public IEnumerable Steps()
		{
			steps++;
			yield return Nested();
			steps++;
			yield return null;
			steps++;
		}

		private IEnumerable Nested()
		{
			steps++;
			yield break;
		}
	}

	[Fact]
	public void AwakeExWaitsForAnUninitializedServiceAndOnEnableExFollowsInitialization()
	{
		GameObject gameObject = new GameObject("Services");
		SlowService slowService = gameObject.AddComponent<SlowService>();
		Dependent dependent = gameObject.AddComponent<Dependent>();
		Assert.Same(slowService, dependent.slowService);
		// Enables before initialization are not counted; OnEnableEx runs once when initialization
		// ends, then on each enable.
		dependent.enabled = false;
		dependent.enabled = true;
		Frames(7);
		Assert.False(dependent.isInitialized);
		Assert.Equal(0, dependent.enables);

		Frames(2);
		Assert.True(dependent.isInitialized);
		Assert.Equal(1, dependent.enables);
		dependent.enabled = false;
		dependent.enabled = true;
		Assert.Equal(2, dependent.enables);
	}

	[Fact]
	public void CoroutineExRunsNestedRoutinesWithoutLosingAFrameAndStops()
	{
		Dependent dependent = new GameObject("Routines").AddComponent<Dependent>();
		dependent.StartCoroutine(dependent.Steps());
		// Start runs synchronously up to the first yield null: outer, nested and the step after it
		// give 3 in the same frame.
		Assert.Equal(3, dependent.steps);
		Frames(1);
		Assert.Equal(4, dependent.steps);

		CoroutineEx stopped = dependent.StartCoroutine(dependent.Steps());
		// The stopped routine ran its 3 synchronous steps; 4 + 3 = 7 and nothing more after Stop.
		stopped.Stop();
		Frames(2);
		Assert.Equal(7, dependent.steps);
	}
}
