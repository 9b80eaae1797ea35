/*
 * Gives each test the same starting point. The first constructor call records every non-constant
 * static field of the game and UI assemblies, and every constructor writes those values back. Each
 * test then gets a fresh temporary save folder as persistentDataPath and a reset Engine; Dispose
 * resets the Engine again and deletes the folder. Parallel runs are off because the tests share
 * these statics and the engine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Base of every test: a fresh engine, an empty save folder, the game's statics as at start, the setup loaded.</summary>
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// Null until the first test is constructed, then kept for the whole run.
	/// </summary>
	static List<(FieldInfo f, object v)> statics;
	protected readonly string save;

	protected GameTest()
	{
		Snapshot();
		foreach (var (f, v) in statics) Restore(f, v);
		save = Path.Combine(Path.GetTempPath(), "gtest-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(save);
		Application.persistentDataPath = save;
		Engine.Reset();
	}

	public void Dispose()
	{
		Engine.Reset();
		// A folder that can't be deleted is left behind, and the test still passes.
		try { Directory.Delete(save, true); } catch { }
	}

	/// <summary>Values of every static field of the game and plug-ins before any test ran.</summary>
	static void Snapshot()
	{
		if (statics != null) return;
		statics = new List<(FieldInfo, object)>();
		foreach (var asm in new[] { typeof(EsaySaveData).Assembly, typeof(UILabel).Assembly })
			foreach (var t in asm.GetTypes().Where(t => !t.IsGenericTypeDefinition && !t.IsEnum))
			{
				// Runs the static constructor so the initial values exist before they are read; a
				// type whose constructor throws is skipped.
				try { RuntimeHelpers.RunClassConstructor(t.TypeHandle); } catch { continue; }
				foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					// Readonly fields are kept only when they hold a collection, because only
					// their contents can be refilled.
					if (f.IsLiteral || f.IsInitOnly && !(f.GetValue(null) is ICollection)) continue;
					var v = f.GetValue(null);
					// Collections are copied so later tests can't change the snapshot; the copies
					// are shallow, so mutable elements stay shared.
					if (v is Array a) v = a.Clone();
					else if (v is IList l) v = l.Cast<object>().ToList();
					else if (v is IDictionary d) v = d.Cast<DictionaryEntry>().ToList();
					statics.Add((f, v));
				}
			}
	}

	static void Restore(FieldInfo f, object v)
	{
		var now = f.GetValue(null);
		// A same-length array is copied into place, keeping any reference held elsewhere;
		// otherwise a clone is assigned if the field is writable. Lists and dictionaries are
		// cleared and refilled in place.
		if (v is Array a) { if (now is Array n && n.Length == a.Length) Array.Copy(a, n, a.Length); else if (!f.IsInitOnly) f.SetValue(null, a.Clone()); }
		else if (now is IList l && v is List<object> items) { l.Clear(); foreach (var i in items) l.Add(i); }
		else if (now is IDictionary d && v is List<DictionaryEntry> es) { d.Clear(); foreach (var e in es) d[e.Key] = e.Value; }
		else if (!f.IsInitOnly) f.SetValue(null, v);
	}

	/// <summary>Loads the shipped setup and the saves, as the first scene does.</summary>
	protected static void LoadGame()
	{
		EsaySaveData.Init();
		SocketReceive.DealMSG6(Resources.Load("setup").ToString());
	}

	protected static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	protected static T Add<T>(string name, GameObject parent = null) where T : Component
		=> Obj(name, parent).AddComponent<T>();

	protected static UILabel Label(string name, GameObject parent = null) => Add<UILabel>(name, parent);

	protected static void Click(GameObject go) => go.SendMessage("OnClick");
}
