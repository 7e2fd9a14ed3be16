// Stand-in for the Unity engine (no Unity here): time, input that a host sets, the screen, the
// application and the log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		// One fixed step a frame, at the host's 60 frames a second.
		public static float deltaTime { get { return 1f / 60f; } }
		public static float fixedDeltaTime { get { return deltaTime; } }
		public static float time { get; internal set; }
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt
	}

	/// <summary>The keys and mouse as a host sets them (Press/Release, MouseButton, Scroll); Down and
	/// Up hold for the one frame that follows.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>(), _down = new HashSet<KeyCode>(), _up = new HashSet<KeyCode>();
		static readonly bool[] _mouse = new bool[3], _mouseDown = new bool[3], _mouseUp = new bool[3];

		public static Vector3 mousePosition { get; set; }
		public static Vector2 mouseScrollDelta { get; set; }

		public static bool GetKey(KeyCode key) { return _held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return _up.Contains(key); }
		public static bool anyKeyDown { get { return _down.Count > 0 || Array.IndexOf(_mouseDown, true) >= 0; } }
		public static bool GetMouseButtonDown(int button) { return _mouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return _mouseUp[button]; }

		public static void Press(KeyCode key) { if (_held.Add(key)) _down.Add(key); }
		public static void Release(KeyCode key) { if (_held.Remove(key)) _up.Add(key); }

		public static void MouseButton(int button, bool pressed)
		{
			if (_mouse[button] == pressed) return;
			_mouse[button] = pressed;
			(pressed ? _mouseDown : _mouseUp)[button] = true;
		}

		internal static void EndFrame()
		{
			_down.Clear(); _up.Clear();
			Array.Clear(_mouseDown, 0, 3); Array.Clear(_mouseUp, 0, 3);
			mouseScrollDelta = Vector2.zero;
		}

		internal static void Clear() { _held.Clear(); Array.Clear(_mouse, 0, 3); EndFrame(); }
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1024;
		public static int height { get; private set; } = 600;
		public static bool fullScreen { get; private set; }
		public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080 }; } }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width; Screen.height = height; fullScreen = fullscreen;
			Debug.Log("Screen " + width + "x" + height + (fullscreen ? " fullscreen" : " windowed"));
		}
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, OSXDashboardPlayer, WindowsEditor, LinuxPlayer }

	public static class Application
	{
		// The product is a Windows program.
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }

		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

		public static void Quit() { Debug.Log("Quit"); Player.quitRequested = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		// The script's part of the stack: the frames above the player's own reflection call.
		public static void LogException(Exception e)
		{
			string stack = e.StackTrace ?? "";
			int cut = stack.IndexOf("  at (wrapper managed-to-native) System.Reflection");
			Console.WriteLine(e.GetType().FullName + ": " + e.Message + "\n" + (cut > 0 ? stack.Substring(0, cut) : stack).TrimEnd());
		}
	}

	public class HideInInspector : Attribute { }
}

namespace UnityEngine.Serialization
{
	public class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}
