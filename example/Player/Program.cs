// The host's part, standing in for the Unity player: loads the scene, runs the player loop at 60
// frames a second and takes the user's clicks, keys, mouse and contacts as commands on standard input.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public class Program
{
	readonly SceneBuilder _scene;
	readonly Stopwatch _clock = Stopwatch.StartNew();
	double _fNextMs;
	ClickBtn _btn;

	/// <summary>Whether frames keep to real time (serial data arrives in real time).</summary>
	public bool paced = true;

	Program(SceneBuilder scene) { _scene = scene; }

	/// <summary>Loads the scene and runs its first frame, where the scripts' Start run.</summary>
	public static Program Start(bool paced)
	{
		Program host = new Program(SceneBuilder.Load());
		host.paced = paced;
		host.Frames(1);
		return host;
	}

	public SceneBuilder scene { get { return _scene; } }

	static void Main()
	{
		Program host = Start(true);
		string line;
		while (!Player.quitRequested && (line = Console.ReadLine()) != null)
		{
			string output = host.Execute(line);
			if (output != null) Console.WriteLine(output);
		}
		Player.Broadcast("OnApplicationQuit");
	}

	/// <summary>Carries out one command line and returns what it prints, or null.</summary>
	public string Execute(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return null;
		try
		{
			switch (w[0])
			{
				case "frames": Frames(int.Parse(w[1])); return null;
				case "click": return Click(w[1], w.Length > 2 && w[2] == "right");
				case "key": return Key(w[1], (KeyCode)Enum.Parse(typeof(KeyCode), w[2]));
				case "mouse":
					if (w[1] == "wheel")
					{
						Input.mouseScrollDelta = new Vector2(0, Number(w[2]));
						return null;
					}
					Input.mousePosition = new Vector3(Number(w[2]), Number(w[3]), 0);
					if (w[1] != "move") Input.MouseButton(0, w[1] == "down");
					return null;
				case "set": return Set(w[1], string.Join(" ", w, 2, w.Length - 2));
				case "trigger": return Contact(w[1], w[2], w.Length > 3 ? "OnTrigger" + Char.ToUpper(w[3][0]) + w[3].Substring(1) : "OnTriggerEnter");
				case "collide": return Contact(w[1], w[2], "OnCollisionEnter");
				case "show": return w[1] + " = " + Show(_scene.Find(w[1]));
			}
			return "unknown command: " + line;
		}
		catch (Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			return "cannot " + line + ": " + e.Message;
		}
	}

	public void Frames(int count)
	{
		for (int i = 0; i < count && !Player.quitRequested; i++)
		{
			if (paced)
			{
				double now = _clock.Elapsed.TotalMilliseconds;
				if (_fNextMs > now) System.Threading.Thread.Sleep((int)(_fNextMs - now));
				else _fNextMs = now;
				_fNextMs += 1000 / 60.0;
			}
			Player.Frame();
		}
	}

	/// <summary>A click on a button whose onClick names the method, with the left (or right)
	/// mouse button; "OnClick" is the component's own.</summary>
	string Click(string path, bool right)
	{
		int dot = path.LastIndexOf('.');
		MonoBehaviour target = (MonoBehaviour)_scene.Find(path.Substring(0, dot));
		string method = path.Substring(dot + 1);
		UICamera.currentTouchID = right ? -2 : -1;
		if (method == "OnClick")
		{
			Player.Send(target, "OnClick");
			return null;
		}
		if (target.GetType().GetMethod(method, Type.EmptyTypes) == null) return "no " + method + " in " + target.GetType().Name;
		if (_btn == null) _btn = new GameObject("Button").AddComponent<ClickBtn>();
		_btn.onClick.Clear();
		_btn.onClick.Add(new EventDelegate(target, method));
		Player.Send(_btn, "OnClick");
		return null;
	}

	string Key(string how, KeyCode key)
	{
		if (how != "up") Input.Press(key);
		if (how == "press") Frames(1);
		if (how != "down") Input.Release(key);
		return null;
	}

	string Set(string path, string text)
	{
		int dot = path.LastIndexOf('.');
		object owner = _scene.Find(path.Substring(0, dot));
		string name = path.Substring(dot + 1);
		FieldInfo f = owner.GetType().GetField(name);
		PropertyInfo p = f == null ? owner.GetType().GetProperty(name) : null;
		if (f == null && p == null) return "no " + name + " in " + owner.GetType().Name;
		Type t = f != null ? f.FieldType : p.PropertyType;
		object value = t.IsEnum ? Enum.Parse(t, text) : t == typeof(Vector3) ? Vector(text) : Convert.ChangeType(text, t, CultureInfo.InvariantCulture);
		Player.Run(() => { if (f != null) f.SetValue(owner, value); else p.SetValue(owner, value, null); });
		return null;
	}

	/// <summary>What the physics engine would report: a trigger or a collision between the object at
	/// the path and another object of the scene, or one with a tag.</summary>
	string Contact(string path, string other, string message)
	{
		GameObject go = GameObjectOf(_scene.Find(path));
		GameObject goOther;
		if (other.StartsWith("tag="))
		{
			goOther = new GameObject(other);
			goOther.tag = other.Substring(4);
		}
		else goOther = GameObjectOf(_scene.Find(other));
		Collider col = ColliderOf(goOther);
		if (message == "OnCollisionEnter")
			Player.SendToObject(go, message, new Collision { collider = col });
		else
		{
			Player.SendToObject(go, message, col);
			if (!other.StartsWith("tag=")) Player.SendToObject(goOther, message, ColliderOf(go));
		}
		if (other.StartsWith("tag=")) Player.Run(() => UnityEngine.Object.Destroy(goOther));
		return null;
	}

	static GameObject GameObjectOf(object o) { return o is Component ? ((Component)o).gameObject : (GameObject)o; }

	static Collider ColliderOf(GameObject go) { return go.GetComponent<Collider>() ?? go.AddComponent<BoxCollider>(); }

	static string Show(object o)
	{
		if (o == null || (o is UnityEngine.Object && (UnityEngine.Object)o == null)) return "null";
		if (o is GameObject) return ((GameObject)o).activeSelf ? "active" : "inactive";
		if (o is UILabel) return "\"" + ((UILabel)o).text + "\"";
		if (o is UISprite) return ((UISprite)o).spriteName + (((UISprite)o).enabled ? " enabled" : " disabled");
		if (o is UISlider) return Show(((UISlider)o).value);
		if (o is UIPopupList) return ((UIPopupList)o).value + " of [" + string.Join(", ", ((UIPopupList)o).items) + "]";
		if (o is Transform) return ((Transform)o).position.ToString();
		if (o is float) return ((float)o).ToString("0.###", CultureInfo.InvariantCulture);
		return Convert.ToString(o, CultureInfo.InvariantCulture);
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static object Vector(string s) { string[] v = s.Split(' '); return new Vector3(Number(v[0]), Number(v[1]), Number(v[2])); }
}
