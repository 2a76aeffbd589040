using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new run of the game: an empty world and the game's statics as they start.
/// </summary>
public abstract class Run {
	protected Run() {
		Host.Reset();
		var types = typeof(Trick).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters);
		foreach(Type t in types.Concat(types.Select(t => t.BaseType).Where(t => t != null && t.IsConstructedGenericType))) {
			foreach(FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsInitOnly && !f.IsLiteral)) {
				f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			}
		}
	}

	/// <summary>What the game writes to the console while the action runs.</summary>
	protected static string Output(Action action) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	protected static GameObject Place(string name, Vector3 position = default(Vector3), Transform parent = null) {
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.transform.parent = parent;
		return go;
	}

	protected static string Triggers(Component c) { return string.Join(" ", c.GetComponent<Animator>().triggers); }
}
