// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Coroutine
	{
		public IEnumerator routine;
	}

	/// <summary>A scripted component. Coroutines are kept in a list; RunCoroutines steps them to the end.</summary>
	public class MonoBehaviour : Component
	{
		public readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine { routine = routine };
			coroutines.Add(coroutine);
			return coroutine;
		}

		/// <summary>Runs every started coroutine (and the ones they start) to its end.</summary>
		public void RunCoroutines()
		{
			while (coroutines.Count > 0)
			{
				Coroutine coroutine = coroutines[0];
				coroutines.RemoveAt(0);
				var stack = new Stack<IEnumerator>();
				stack.Push(coroutine.routine);
				while (stack.Count > 0)
				{
					IEnumerator top = stack.Peek();
					if (!top.MoveNext())
					{
						stack.Pop();
					}
					else if (top.Current is IEnumerator nested)
					{
						stack.Push(nested);
					}
				}
			}
		}
	}
}
