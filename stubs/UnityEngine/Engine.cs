// Plain stand-in for the Unity engine's own work, not the engine: the frame loop, coroutines and
// scene loading in their plainest form.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Scenes in build order.
		/// </summary>
		public static readonly string[] scenes = { "MainMenu", "SceneSelection", "LevelSelection", "level1" };
		public const float frameTime = 1 / 60f;
		/// <summary>
		/// Objects of the loaded scene.
		/// </summary>
		public static List<GameObject> objects = new List<GameObject>();
		/// <summary>
		/// Builds the objects of the scene of that name when it loads.
		/// </summary>
		public static Action<string> build;
		internal static string pending;
		static readonly List<Routine> routines = new List<Routine>();

		class Routine
		{
			public IEnumerator steps;
			public float wait;
		}

		/// <summary>
		/// The old scene's objects and coroutines are gone; the new scene's active behaviours awake.
		/// </summary>
		public static void Load(string name)
		{
			pending = null;
			objects = new List<GameObject>();
			routines.Clear();
			Application.loadedLevel = Array.IndexOf(scenes, name);
			Application.loadedLevelName = name;
			build(name);
			Wake();
		}

		/// <summary>
		/// Awake, then Start before a behaviour's first Update, then Update, then coroutines; a level
		/// load asked for happens at the end.
		/// </summary>
		public static void Frame()
		{
			Wake();
			Routine[] due = routines.ToArray();
			foreach (MonoBehaviour b in Active().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in Active().Where(b => b.started))
				if (b.gameObject.activeSelf)
					Call(b, "Update");
			foreach (Routine r in due)
				if ((r.wait -= Time.deltaTime) <= 0)
					Step(r);
			Input.down.Clear();
			if (pending != null)
				Load(pending);
		}

		static List<MonoBehaviour> Active()
		{
			return objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Wake()
		{
			foreach (MonoBehaviour b in Active().Where(b => !b.awoken))
			{
				b.awoken = true;
				Call(b, "Awake");
			}
		}

		/// <summary>
		/// Runs the coroutine at once up to its first yield.
		/// </summary>
		internal static void Run(IEnumerator steps)
		{
			Routine r = new Routine { steps = steps };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			if (!r.steps.MoveNext())
				routines.Remove(r);
			else
				r.wait = r.steps.Current is WaitForSeconds w ? w.seconds : 0;
		}

		/// <summary>
		/// Calls the method of that name, public or private, if the target has it.
		/// </summary>
		internal static bool Call(object target, string name, object value = null)
		{
			MethodInfo m = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return false;
			m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			return true;
		}
	}
}
