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
	// Fields passed to Instantiate: built under an inactive holder, as prefabs are not in the scene.
	static readonly HashSet<string> Prefabs = new HashSet<string>
	{
		"Game_Pong._goBounceEF",
		"Game_Fighter._goLaserRTemp",
		"Game_Fighter._goLaserBTemp",
		"Game_Fighter._goEnemyBall_R",
		"Game_Fighter._goEnemyBall_B",
		"Game_Fighter._goKillMark",
		"Game_Fighter._goKillNumber",
		"Game_Shuriken._goShuriken",
		"Game_Shuriken._goTargetBoard",
		"SimulationMazeCube._goEffect",
		"Control_Input._goObj_Cube",
		"Control_Input._goObj_Cylinder",
		"Control_Input._goObj_CubeSlash",
		"Control_Drone._goBullet",
		"Game_Pump._goEffect",
		"Game_Drone._goWall",
		"Each_Wall._goWallCrash",
	};

	// Components that the code expects on a field's object besides the field's own type.
	static readonly Dictionary<string, Type[]> Components = new Dictionary<string, Type[]>
	{
		{ "Game_Pong._goBounceEF", new[] { typeof(Pong_GetPoint) } },
		{ "Game_Fighter._goLaserRTemp", new[] { typeof(Auto_Laser) } },
		{ "Game_Fighter._goLaserBTemp", new[] { typeof(Auto_Laser) } },
		{ "Game_Fighter._goEnemyBall_R", new[] { typeof(Ball_Enemy) } },
		{ "Game_Fighter._goEnemyBall_B", new[] { typeof(Ball_Enemy) } },
		{ "Game_Fighter._goKillNumber", new[] { typeof(UILabel) } },
		{ "Game_Shuriken._goShuriken", new[] { typeof(Auto_Shuriken) } },
		{ "Simulation_Maze._trCube", new[] { typeof(SimulationMazeCube) } },
		{ "SimulationMazeCube._goEffect", new[] { typeof(Each_WallCrash) } },
		{ "Simulation_Maze._goPointBall", new[] { typeof(SimulationMazeBall) } },
		{ "Simulation_Cliff._trCube", new[] { typeof(SimulationCliffCube) } },
		{ "Control_Input._goObj_Cube", new[] { typeof(Each_Cube) } },
		{ "Each_Cube._trHead", new[] { typeof(Each_Cube_Col) } },
		{ "Each_Cube._goPointItem", new[] { typeof(Each_Cube_ColPoint) } },
		{ "Each_Cube._goDestroyItem", new[] { typeof(Each_Cube_ColDestroy) } },
		{ "Control_Input._goObj_Cylinder", new[] { typeof(Each_Cylinder) } },
		{ "Control_Input._goObj_CubeSlash", new[] { typeof(Each_CubeSlash) } },
		{ "Control_Drone._goBullet", new[] { typeof(Each_Bullet), typeof(Rigidbody) } },
		{ "Game_Pump._goEffect", new[] { typeof(Each_WallCrash) } },
		{ "Game_Drone._goWall", new[] { typeof(Each_Wall) } },
		{ "Each_Wall._goWallCrash", new[] { typeof(Each_WallCrash) } },
		{ "Game_Drive._goCar", new[] { typeof(MiniGame_CarCol) } },
		{ "Game_Pong._trBar1P", new[] { typeof(Bar_Pong) } },
		{ "Game_Pong._trBar2P", new[] { typeof(Bar_Pong) } },
	};

	// Tags that the triggers compare (by field key, or by type name for a script built from Parents).
	static readonly Dictionary<string, string> Tags = new Dictionary<string, string>
	{
		{ "Game_Pong._trBar1P", "Bar" },
		{ "Game_Pong._trBar2P", "Bar" },
		{ "Game_Fighter._goLaserRTemp", "LaserR" },
		{ "Game_Fighter._goLaserBTemp", "LaserB" },
		{ "Game_Fighter._aniFrghter", "Player" },
		{ "Auto_TargetBoard", "TargetBoard" },
		{ "Game_Maze._trTarget", "Ball" },
		{ "Simulation_Maze._goPointBall", "Ball" },
		{ "Simulation_Cliff._trDust", "Dust" },
		{ "Control_Input._goDrone", "Player" },
		{ "Control_Input._goCar", "Player" },
		{ "Control_Input._goBall", "Ball" },
		{ "Control_Drone._goBullet", "Bullet" },
		{ "Game_Drone._trDrone", "Player" },
		{ "Game_Drive._goCarBall", "MiniGameBall" },
	};

	// Fields that the code itself fills while it runs: empty in the scene.
	static readonly HashSet<string> Empty = new HashSet<string>
	{
		"Simulation_Line._scrCurPoint",
		"Control_Input._curScrBG_Cell",
		"Control_Input._selScrBaseBoard",
		"Control_Input._selScrDrone",
		"Control_Input._selScrCar",
		"Control_Input._selScrBowlingPin",
		"Control_Input._selScrBall",
		"Control_Input._selScrTimer",
		"Control_Board._scrCur_EachControl",
		"Control_Drone._scrCur_EachControl",
		"Control_Car._scrCur_EachControl",
		"Control_Ball._scrCur_EachControl",
		"Each_BGCell._goObject",
		"Each_BGCell._Each_Cube",
		"Each_BGCell._Each_CubeSlash",
		"Each_Cube._Each_BGCell",
		"Each_Cylinder._Each_BGCell",
		"Each_CubeSlash._Each_BGCell",
		"Click_CodingDrone._Each_BGCell",
		"Click_Ball._Each_BGCell",
		"Click_BowlingPin._Each_BGCell",
		"Auto_CamZoom._trTarget",
		"Each_Bullet._LookTarget",
	};

	// Fields that point at an object built for another field (a path, or several for an array); in a
	// script that is not shared, the path starts at the script itself.
	static readonly Dictionary<string, string[]> Same = new Dictionary<string, string[]>
	{
		{ "Main._goMode", new[] { "UIMINI", "Game_Pong", "Game_Fighter", "Game_Shuriken", "Game_Maze", "Game_Pump",
			"Game_Drone", "Game_Drive", "Simulation_Maze", "Simulation_Line", "Simulation_Cliff", "Control_Input" } },
		{ "Auto_TargetBoard._goTargetBoard", new[] { "transform.parent.gameObject" } },
		{ "Game_Maze._trCube", new[] { "Game_Maze._Game_Maze_Cube" } },
		{ "Game_Maze._ccCube", new[] { "Game_Maze._Game_Maze_Cube" } },
		{ "Simulation_Maze._ccCube", new[] { "Simulation_Maze._trCube" } },
		{ "Simulation_Maze._BoxCollider", new[] { "Simulation_Maze._trCube" } },
		{ "Simulation_Line._goLineTracer", new[] { "Simulation_Line._scrLineTracer" } },
		{ "Simulation_Cliff._rigCube", new[] { "Simulation_Cliff._trCube" } },
		{ "Simulation_Cliff._BoxCollider", new[] { "Simulation_Cliff._trCube" } },
		{ "Control_Input._trCameraOuter", new[] { "Control_Input._Auto_CamPosition" } },
		{ "Control_Input._Click_CodingDrone", new[] { "Control_Input._goDrone" } },
		{ "Control_Input._Click_CodingCar", new[] { "Control_Input._goCar" } },
		{ "Control_Board._trBaseBoard", new[] { "Control_Input._trBaseBoard" } },
		{ "Control_Drone._rbDrone", new[] { "Control_Input._goDrone" } },
		{ "Control_Drone._trDrone", new[] { "Control_Input._goDrone" } },
		{ "Control_Car._rbCar", new[] { "Control_Input._goCar" } },
		{ "Control_Ball._rbBall", new[] { "Control_Input._goBall" } },
		{ "Each_Wall._goWallCase", new[] { "gameObject" } },
		{ "Each_Wall._trWallCase", new[] { "transform" } },
		{ "Game_Drive._trCar", new[] { "Game_Drive._goCar" } },
		{ "Game_Drive._trCarBall", new[] { "Game_Drive._goCarBall" } },
	};

	// Objects that sit under the object at a path: a field's (by its key; all of an array), or a
	// script's that no field points at (by its type name).
	static readonly Dictionary<string, string> Parents = new Dictionary<string, string>
	{
		{ "Auto_TargetBoard", "Game_Shuriken._goTargetBoard" },
		{ "Game_Pong._lblBounce", "Game_Pong._trEFParent" },
		{ "Game_Maze._trMovePoint", "Game_Maze._Game_Maze_Cube" },
		{ "Game_Maze_Camera", "Game_Maze._trCamersCase" },
		{ "Game_Drive._trTracePoint", "Game_Drive._goCar" },
		{ "Simulation_Maze._trMovePoint", "Simulation_Maze._trCube" },
		{ "Game_Drone._trMoveTarget", "Game_Drone._trDrone" },
		{ "Control_Input._trDroneTail", "Control_Input._goDrone" },
		{ "Control_Drone._trCaseDroneTail3", "Control_Input._goDrone" },
		{ "Control_Input._trDroneTail3", "Control_Drone._trCaseDroneTail3" },
		{ "Control_Car._trCaseCarTail", "Control_Input._goCar" },
		{ "Control_Input._trCarTail", "Control_Car._trCaseCarTail" },
		{ "Control_Car._trCaseCarTail3", "Control_Input._goCar" },
		{ "Control_Input._trCarTail3", "Control_Car._trCaseCarTail3" },
		{ "Control_Ball._trCaseBallTail3", "Control_Input._goBall" },
		{ "Control_Input._trBallTail3", "Control_Ball._trCaseBallTail3" },
		{ "Control_Input._trBowlingPin", "Control_Input._goGrpBowlingPin" },
		{ "Control_Input._trTimerUIPotion", "Control_Input._goUITimer" },
	};

	// Sliders whose onChange calls a method of the field's owner (for an array, one method per slider).
	static readonly Dictionary<string, string[]> Changes = new Dictionary<string, string[]>
	{
		{ "UIMINI._sliRatio", new[] { "Change_Ratio" } },
		{ "Simulation_Maze._scrTimer", new[] { "ChangeTimer" } },
		{ "Simulation_Maze._scrSpeed", new[] { "ChangeSpeed" } },
		{ "Simulation_Maze._scrSliderL", new[] { "SensorLength_L" } },
		{ "Simulation_Maze._scrSliderM", new[] { "SensorLength_M" } },
		{ "Simulation_Maze._scrSliderR", new[] { "SensorLength_R" } },
		{ "Simulation_Cliff._sliMoveTime", new[] { "Change_MoveTime1", "Change_MoveTime2", "Change_MoveTime3",
			"Change_MoveTime4", "Change_MoveTime5", "Change_MoveTime6", "Change_MoveTime7" } },
		{ "Each_Control_Board._UISlUp", new[] { "Over_SlideUp" } },
		{ "Each_Control_Board._UISlDown", new[] { "Over_SlideDown" } },
		{ "Each_Control_Drone._UISlUp", new[] { "Over_SlideUp" } },
		{ "Each_Control_Drone._UISlDown", new[] { "Over_SlideDown" } },
		{ "Each_Control_Car._UISlUp", new[] { "Over_SlideUp" } },
		{ "Each_Control_Car._UISlDown", new[] { "Over_SlideDown" } },
		{ "Each_Control_Ball._UISlUp", new[] { "Over_SlideUp" } },
		{ "Each_Control_Ball._UISlDown", new[] { "Over_SlideDown" } },
	};

	// Values set in the scene for plain fields, by the index of the object in its array; a key may
	// also name the field that holds the object ("Owner.field.plainField").
	static readonly Dictionary<string, Func<int, object>> Values = new Dictionary<string, Func<int, object>>
	{
		{ "Game_Fighter._goEnemyBall_B._bIsRed", i => false },
		{ "EachLineStepCell._nCellNumber", i => i + 1 },
		{ "Each_BGCell._nPositionNumber", i => i },
		{ "Game_Pong._trBar1P._fPosX", i => -400f },
		{ "Game_Pong._trBar2P._fPosX", i => 400f },
	};

	// Widgets that start disabled, objects that start inactive.
	static readonly HashSet<string> Disabled = new HashSet<string>
	{
		"UIMINI._sprCheckMotion", "UIMINI._sprCheckAltitude", "Auto_TargetBoard._sprPointEffect",
		"Ball_Enemy._goFlash", "Ball_Enemy._goExplosion", "Game_Fighter._goHaloBL", "Game_Fighter._goHaloBR",
	};

	// Objects that sit on another field's object, at a local position (the markers of a body).
	static readonly Dictionary<string, Tuple<string, Vector3>> Places = new Dictionary<string, Tuple<string, Vector3>>
	{
		{ "Control_Drone._trUp", Tuple.Create("Control_Input._goDrone", Vector3.up) },
		{ "Control_Drone._trLeft", Tuple.Create("Control_Input._goDrone", Vector3.left) },
		{ "Control_Drone._trForward", Tuple.Create("Control_Input._goDrone", Vector3.forward) },
		{ "Control_Car._trCarHead", Tuple.Create("Control_Input._goCar", Vector3.forward) },
		{ "Control_Drone._trBulletPos", Tuple.Create("Control_Input._goDrone", Vector3.forward) },
		{ "Control_Drone._trRecoil", Tuple.Create("Control_Input._goDrone", Vector3.forward * 2) },
	};

	// Where the objects of an array stand in their parent, by their index: the coding board's 10 × 10
	// grid of 100-unit cells, each at its corner, row 0 the far row.
	static readonly Dictionary<string, Func<int, Vector3>> Positions = new Dictionary<string, Func<int, Vector3>>
	{
		{ "Control_Input._scrBG_Cell", i => new Vector3(i % 10 * 100, 0, 1000 - i / 10 * 100) },
	};

	// Scripts that no field points at but that run by themselves.
	static readonly Type[] Roots = { typeof(IOManager), typeof(LockManager), typeof(Warning) };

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
		foreach (KeyValuePair<string, string> p in Parents)
			if (p.Key.IndexOf('.') < 0) Shared(typeof(Main).Assembly.GetType(p.Key), Under(p.Value));
			else
			{
				object o = Find(p.Key);
				foreach (object each in o is Array ? (Array)o : new[] { o }) ((Transform)As(each, typeof(Transform))).parent = Under(p.Value);
			}
		foreach (KeyValuePair<string, string[]> link in Same)
		{
			string[] key = link.Key.Split('.');
			Type type = _shared.Keys.FirstOrDefault(t => t.Name == key[0] && IsShared(t));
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
		foreach (KeyValuePair<string, Tuple<string, Vector3>> place in Places)
		{
			Under(place.Key).parent = Under(place.Value.Item1);
			Under(place.Key).localPosition = place.Value.Item2;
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
		string tag;
		if (Tags.TryGetValue(t.Name, out tag)) go.tag = tag;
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
				// Arrays keep the length of their initializer.
				Array a = (Array)f.GetValue(c);
				for (int i = 0; i < a.Length; i++)
					if (a.GetValue(i) == null) a.SetValue(Make(key, ft.GetElementType(), c.transform, f.Name + "[" + i + "]", i), i);
			}
			else if (typeof(UnityEngine.Object).IsAssignableFrom(ft) && (UnityEngine.Object)f.GetValue(c) == null)
				f.SetValue(c, Make(key, ft, c.transform, f.Name, 0));
			string[] change;
			if (Changes.TryGetValue(key, out change))
				for (int i = 0; i < change.Length; i++)
					((UISlider)(ft.IsArray ? ((Array)f.GetValue(c)).GetValue(i) : f.GetValue(c))).onChange.Add(new EventDelegate((MonoBehaviour)c, change[i]));
		}
	}

	/// <summary>The transform of the object at a path.</summary>
	Transform Under(string path) { return (Transform)As(Find(path), typeof(Transform)); }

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
		Func<int, Vector3> position;
		if (Positions.TryGetValue(key, out position)) go.transform.localPosition = position(index);
		string tag;
		if (Tags.TryGetValue(key, out tag)) go.tag = tag;
		Component made = t == typeof(GameObject) ? null : t == typeof(Transform) ? go.transform : go.AddComponent(t);
		if (Disabled.Contains(key))
			if (made == null) go.SetActive(false);
			else ((Behaviour)made).enabled = false;
		Type[] extra;
		if (Components.TryGetValue(key, out extra))
			foreach (Type e in extra) go.AddComponent(e);
		foreach (Component s in go.GetComponents<Component>())
		{
			Func<int, object> value;
			foreach (FieldInfo f in s.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (Values.TryGetValue(key + "." + f.Name, out value) || Values.TryGetValue(s.GetType().Name + "." + f.Name, out value))
					f.SetValue(s, value(index));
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
