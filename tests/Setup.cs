using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine, as when the game starts.</summary>
public abstract class GameTest
{
	protected GameTest () { Engine.Reset (); }

	/// <summary>Builds objects the way a saved scene holds them: they wake together once built.</summary>
	protected static GameObject Make (string name, params System.Type[] components)
	{
		GameObject go = null;
		Engine.Build (() => go = new GameObject (name, components));
		return go;
	}
}
