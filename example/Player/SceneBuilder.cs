// The host's part, standing in for the Unity scene file: builds from Main, field by field, the objects
// that the scripts expect. One rule does it; the tables below hold what a field's type cannot tell.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class SceneBuilder
{
	// Lengths of arrays that the code indexes and that have no initializer.
	static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
	{
	};

	// Fields passed to Instantiate: built under an inactive holder, as prefabs are not in the scene.
	static readonly HashSet<string> Prefabs = new HashSet<string>
	{
		"Game_Pump._goEffect",
		"Game_Drone._goWall",
		"Each_Wall._goWallCrash",
	};

	// Components that the code expects on a field's object besides the field's own type.
	static readonly Dictionary<string, Type[]> Components = new Dictionary<string, Type[]>
	{
		{ "Game_Pump._goEffect", new[] { typeof(Each_WallCrash) } },
		{ "Game_Drone._goWall", new[] { typeof(Each_Wall) } },
		{ "Each_Wall._goWallCrash", new[] { typeof(Each_WallCrash) } },
		{ "Game_Drive._goCar", new[] { typeof(MiniGame_CarCol) } },
	};

	// Tags that the triggers compare.
	static readonly Dictionary<string, string> Tags = new Dictionary<string, string>
	{
		{ "Game_Drone._trDrone", "Player" },
		{ "Game_Drive._goCarBall", "MiniGameBall" },
	};

	// Fields that the code itself fills while it runs: empty in the scene.
	static readonly HashSet<string> Empty = new HashSet<string>
	{
	};

	// Fields that point at an object built for another field (a path, or several for an array); in a
	// script that is not shared, the path starts at the script itself.
	static readonly Dictionary<string, string[]> Same = new Dictionary<string, string[]>
	{
		{ "Main._goMode", new[] { "UIMINI", "Game_Pong", "Game_Fighter", "Game_Shuriken", "Game_Maze", "Game_Pump",
			"Game_Drone", "Game_Drive", "Simulation_Maze", "Simulation_Line", "Simulation_Cliff", "Control_Input" } },
		{ "Each_Wall._goWallCase", new[] { "gameObject" } },
		{ "Each_Wall._trWallCase", new[] { "transform" } },
		{ "Game_Drive._trCar", new[] { "Game_Drive._goCar" } },
		{ "Game_Drive._trCarBall", new[] { "Game_Drive._goCarBall" } },
	};

	// Values set in the scene for plain fields, by the index of the object in its array.
	static readonly Dictionary<string, Func<int, object>> Values = new Dictionary<string, Func<int, object>>
	{
	};

	// Scripts that no field points at but that run by themselves.
	static readonly Type[] Roots = { typeof(IOManager), typeof(LockManager) };

	readonly Dictionary<Type, Component> _shared = new Dictionary<Type, Component>();
	GameObject _goPrefabs;

	public Main main { get; private set; }

	/// <summary>Loads a new scene: the objects, then Awake for all; Main's Start comes after the
	/// others', as the project's script execution order sets it.</summary>
	public static SceneBuilder Load()
	{
		Player.Reset();
		Player.SetExecutionOrder(typeof(Main), 100);
		SceneBuilder scene = new SceneBuilder();
		Player.Load(scene.Build);
		return scene;
	}

	void Build()
	{
		_goPrefabs = new GameObject("Prefabs");
		_goPrefabs.SetActive(false);
		main = (Main)Shared(typeof(Main), null);
		foreach (Type t in Roots) Shared(t, null);
		foreach (KeyValuePair<string, string[]> link in Same)
		{
			string[] key = link.Key.Split('.');
			Type type = _shared.Keys.FirstOrDefault(t => t.Name == key[0]);
			if (type == null) continue; // a script that is not shared: linked in Fill
			Component owner = _shared[type];
			FieldInfo f = owner.GetType().GetField(key[1]);
			object[] targets = link.Value.Select(p => As(Find(p), f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType)).ToArray();
			if (f.FieldType.IsArray)
			{
				Array a = Array.CreateInstance(f.FieldType.GetElementType(), targets.Length);
				Array.Copy(targets, a, targets.Length);
				f.SetValue(owner, a);
			}
			else f.SetValue(owner, targets[0]);
		}
	}

	/// <summary>The scene's one instance of a manager script (Main, RobotConnector, UIMINI, Game_*,
	/// Simulation_*, Control_*, IOManager, LockManager).</summary>
	static bool IsShared(Type t)
	{
		string n = t.Name;
		return n == "Main" || n == "RobotConnector" || n == "UIMINI" || n == "IOManager" || n == "LockManager"
			|| n.StartsWith("Game_") || n.StartsWith("Simulation_") || n.StartsWith("Control_");
	}

	Component Shared(Type t, Transform parent)
	{
		Component c;
		if (_shared.TryGetValue(t, out c)) return c;
		GameObject go = new GameObject(t.Name);
		go.transform.parent = parent;
		c = go.AddComponent(t);
		_shared[t] = c;
		Fill(c);
		return c;
	}

	static bool IsScript(Type t) { return typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly == typeof(Main).Assembly; }

	/// <summary>Gives each public field of a script of the game the object it expects.</summary>
	void Fill(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (f.IsNotSerialized || f.DeclaringType.Assembly != typeof(Main).Assembly) continue;
			string key = c.GetType().Name + "." + f.Name;
			Type ft = f.FieldType;
			string[] same;
			if (Same.TryGetValue(key, out same) && !IsShared(c.GetType()))
				f.SetValue(c, As(same[0].Split('.').Aggregate((object)c, Member), ft)); // the path starts at the script itself
			if (Empty.Contains(key) || same != null) continue;
			if (ft.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(ft.GetElementType()))
			{
				Array a = (Array)f.GetValue(c);
				int n;
				if (Lengths.TryGetValue(key, out n) || a == null) a = Array.CreateInstance(ft.GetElementType(), n);
				for (int i = 0; i < a.Length; i++)
					if (a.GetValue(i) == null) a.SetValue(Make(key, ft.GetElementType(), c.transform, f.Name + "[" + i + "]", i), i);
				f.SetValue(c, a);
			}
			else if (typeof(UnityEngine.Object).IsAssignableFrom(ft) && (UnityEngine.Object)f.GetValue(c) == null)
				f.SetValue(c, Make(key, ft, c.transform, f.Name, 0));
		}
	}

	object Make(string key, Type t, Transform parent, string name, int index)
	{
		if (t == typeof(Material) || t == typeof(Texture))
		{
			UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(t);
			asset.name = name;
			return asset;
		}
		if (IsShared(t)) return Shared(t, parent);
		if (IsScript(t))
			for (Transform p = parent; p != null; p = p.parent)
			{
				foreach (Component o in p.gameObject.GetComponents<Component>())
					if (t.IsInstanceOfType(o)) return o;
			}
		GameObject go = new GameObject(name);
		go.transform.parent = Prefabs.Contains(key) ? _goPrefabs.transform : parent;
		string tag;
		if (Tags.TryGetValue(key, out tag)) go.tag = tag;
		Component made = t == typeof(GameObject) ? null : t == typeof(Transform) ? go.transform : go.AddComponent(t);
		Type[] extra;
		if (Components.TryGetValue(key, out extra))
			foreach (Type e in extra) go.AddComponent(e);
		foreach (Component s in go.GetComponents<Component>())
		{
			Func<int, object> value;
			foreach (FieldInfo f in s.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (Values.TryGetValue(s.GetType().Name + "." + f.Name, out value)) f.SetValue(s, value(index));
			if (IsScript(s.GetType())) Fill(s);
		}
		return (object)made ?? go;
	}

	// ---------- paths ----------

	/// <summary>Follows a path such as "Control_Input._scrBG_Cell[23]._UISpr.spriteName" from the
	/// scene's instance of its first type.</summary>
	public object Find(string path)
	{
		string[] parts = path.Split('.');
		Component start = _shared.Where(p => p.Key.Name == parts[0]).Select(p => p.Value).FirstOrDefault();
		if (start == null) throw new ArgumentException("no " + parts[0] + " in the scene");
		object o = start;
		for (int i = 1; i < parts.Length; i++) o = Member(o, parts[i]);
		return o;
	}

	static object Member(object o, string part)
	{
		int index = -1;
		int b = part.IndexOf('[');
		if (b >= 0)
		{
			index = int.Parse(part.Substring(b + 1, part.Length - b - 2));
			part = part.Substring(0, b);
		}
		if (o == null) throw new ArgumentException("nothing at " + part);
		Type t = o.GetType();
		FieldInfo f = t.GetField(part, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		PropertyInfo p = f == null ? t.GetProperty(part) : null;
		if (f == null && p == null) throw new ArgumentException("no " + part + " in " + t.Name);
		object v = f != null ? f.GetValue(o) : p.GetValue(o, null);
		return index < 0 ? v : ((IEnumerable)v).Cast<object>().ElementAt(index); // a Transform's children too
	}

	/// <summary>The object, or its component of the wanted type (added if the scene lacks it).</summary>
	static object As(object o, Type t)
	{
		if (o == null || t.IsInstanceOfType(o)) return o;
		GameObject go = o is Component ? ((Component)o).gameObject : (GameObject)o;
		if (t == typeof(GameObject)) return go;
		foreach (Component c in go.GetComponents<Component>())
			if (t.IsInstanceOfType(c)) return c;
		return go.AddComponent(t);
	}
}
