using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TordeRel.Coroutines.CustomCoroutines
{
	/// <summary>
	/// Runs an IEnumerable on a behaviour's Unity coroutine. A yielded IEnumerable runs to its end
	/// first, in the same frame where it does not wait; anything else yielded is Unity's to wait on.
	/// </summary>
	public class CoroutineEx
	{
		private readonly MonoBehaviour owner;

		private readonly Coroutine coroutine;

		public CoroutineEx(MonoBehaviour owner, IEnumerable routine)
		{
			this.owner = owner;
			this.coroutine = owner.StartCoroutine(Run(routine));
		}

		private static IEnumerator Run(IEnumerable routine)
		{
			Stack<IEnumerator> running = new Stack<IEnumerator>();
			running.Push(routine.GetEnumerator());
			while (running.Count > 0)
			{
				IEnumerator current = running.Peek();
				if (!current.MoveNext())
				{
					running.Pop();
				}
				else if (current.Current is IEnumerable nested)
				{
					running.Push(nested.GetEnumerator());
				}
				else
				{
					yield return current.Current;
				}
			}
		}

		public void Stop()
		{
			owner.StopCoroutine(coroutine);
		}
	}
}
