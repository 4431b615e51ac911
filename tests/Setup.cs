using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine and a fresh game, as when the program starts.</summary>
public abstract class GameTest : IDisposable
{
	static readonly BindingFlags Statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
	static readonly List<(FieldInfo field, object value)> start = new List<(FieldInfo, object)> ();

	static GameTest ()
	{
		// The game keeps much of its state in statics: remember each one's starting value.
		foreach (Type t in typeof (GameManager).Assembly.GetTypes ())
			if (!t.IsGenericTypeDefinition)
				foreach (FieldInfo f in t.GetFields (Statics))
					if (!f.IsLiteral && !f.IsInitOnly) start.Add ((f, Copy (f.GetValue (null))));
	}

	/// <summary>The player's controller, as Rewired gives it to the game.</summary>
	protected Rewired.Player input;

	protected GameTest ()
	{
		Engine.Reset ();
		input = Rewired.ReInput.players.GetPlayer (0);
		foreach (var s in start) s.field.SetValue (null, Copy (s.value));
		Application.persistentDataPath = System.IO.Path.Combine (System.IO.Path.GetTempPath (), "game-tests-" + Guid.NewGuid ().ToString ("N"));
	}

	/// <summary>Presses an action for one frame, then lets it go.</summary>
	protected void Press (string action)
	{
		input.SetButton (action, true);
		Engine.Step ();
		input.SetButton (action, false);
		Engine.Step ();
	}

	/// <summary>Holds an action at a value for some frames, then lets it go.</summary>
	protected void Hold (string action, float value, int frames)
	{
		input.SetAction (action, value);
		Engine.Step (frames);
		input.SetAction (action, 0f);
	}

	/// <summary>Holds a stick action at value for some frames, lets it go and lets the player settle.</summary>
	protected void Walk (string action, float value, int frames)
	{
		Hold (action, value, frames);
		Engine.Step (5);
	}

	/// <summary>No script may have thrown while the test played.</summary>
	public virtual void Dispose ()
	{
		Assert.Empty (Messages.Errors);
	}

	static readonly MethodInfo memberwise = typeof (object).GetMethod ("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
	static object Copy (object v)
	{
		if (v == null || v is string || v is UnityEngine.Object || v is Delegate || v.GetType ().IsPrimitive || v.GetType ().IsEnum) return v;
		if (v is Array a)
		{
			Array c = (Array)a.Clone ();
			for (int i = 0; i < c.Length; i++) c.SetValue (Copy (a.GetValue (i)), i);
			return c;
		}
		object clone = memberwise.Invoke (v, null);
		for (Type t = v.GetType (); t != null; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.FieldType.IsPrimitive) f.SetValue (clone, Copy (f.GetValue (v)));
		return clone;
	}

	/// <summary>Builds objects the way a saved scene holds them: they wake together once built.</summary>
	protected static GameObject Make (string name, params Type[] components)
	{
		GameObject go = null;
		Engine.Build (() => go = new GameObject (name, components));
		return go;
	}
}
