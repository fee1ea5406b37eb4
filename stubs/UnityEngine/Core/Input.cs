// Stand-in for UnityEngine's Input, fed by the host through the extra Set* methods (the engine is not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Input reads only what the host feeds in through the Set* methods, and no device is polled;
	/// EngineLoop.Reset empties it through Clear.
	/// </summary>
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51,
		Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57, A = 97, B = 98, C = 99, D = 100,
		E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109, N = 110,
		O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120,
		Y = 121, Z = 122, Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, F1 = 282, F2 = 283, F3 = 284,
		F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293, RightShift = 303,
		LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, JoystickButton0 = 330, JoystickButton1 = 331,
		JoystickButton2 = 332, JoystickButton3 = 333, JoystickButton4 = 334, JoystickButton5 = 335, JoystickButton6 = 336, JoystickButton7 = 337, JoystickButton8 = 338, JoystickButton9 = 339, JoystickButton10 = 340, JoystickButton11 = 341,
		JoystickButton12 = 342, JoystickButton13 = 343, JoystickButton14 = 344, JoystickButton15 = 345, JoystickButton16 = 346, JoystickButton17 = 347, JoystickButton18 = 348, JoystickButton19 = 349, Joystick1Button0 = 350, Joystick1Button1 = 351,
		Joystick1Button2 = 352, Joystick1Button3 = 353, Joystick1Button4 = 354, Joystick1Button5 = 355, Joystick1Button6 = 356, Joystick1Button7 = 357, Joystick1Button8 = 358, Joystick1Button9 = 359, Joystick1Button10 = 360, Joystick1Button11 = 361,
		Joystick1Button12 = 362, Joystick1Button13 = 363, Joystick1Button14 = 364, Joystick1Button15 = 365, Joystick1Button16 = 366, Joystick1Button17 = 367, Joystick1Button18 = 368, Joystick1Button19 = 369
	}
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public class Gyroscope
	{
		public bool enabled { get; set; }
		public Quaternion attitude { get; set; } = Quaternion.identity;
	}

	public static class Input
	{
		sealed class State
		{
			public bool held;
			public int downFrame = -1, upFrame = -1;
		}
		static readonly Dictionary<object, State> states = new Dictionary<object, State>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		// Unity's default input settings: the keys of each axis's negative and positive side.
		static readonly Dictionary<string, KeyCode[][]> keyAxes = new Dictionary<string, KeyCode[][]>
		{
			["Horizontal"] = new[] { new[] { KeyCode.LeftArrow, KeyCode.A }, new[] { KeyCode.RightArrow, KeyCode.D } },
			["Vertical"] = new[] { new[] { KeyCode.DownArrow, KeyCode.S }, new[] { KeyCode.UpArrow, KeyCode.W } },
		};
		static Touch[] touchList = new Touch[0];

		public static Vector3 acceleration { get; private set; }
		public static bool compensateSensors { get; set; }
		public static Gyroscope gyro { get; } = new Gyroscope();
		public static int touchCount => touchList.Length;
		public static Touch GetTouch(int index) => touchList[index];
		public static string[] GetJoystickNames() => new string[0];

		public static void SetKey(KeyCode key, bool down) => Set(key, down);
		public static void SetButton(string name, bool down) => Set(name, down);
		public static void SetAxis(string name, float value) => axes[name] = value;
		public static void SetAcceleration(Vector3 value) => acceleration = value;
		public static void SetTouches(params Touch[] list) => touchList = list ?? new Touch[0];
		static void Set(object id, bool down)
		{
			if (!states.TryGetValue(id, out var s)) states[id] = s = new State();
			if (s.held == down) return;
			s.held = down;
			// A change shows on the frame the next Step starts: set at frameCount 4, the key reads
			// down in GetKeyDown during frame 5 only.
			if (down) s.downFrame = Time.frameCount + 1; else s.upFrame = Time.frameCount + 1;
		}
		internal static void Clear()
		{
			states.Clear();
			axes.Clear();
			touchList = new Touch[0];
			acceleration = Vector3.zero;
		}

		static State Get(object id) => states.TryGetValue(id, out var s) ? s : null;
		public static bool GetKey(KeyCode key) => Get(key)?.held == true;
		public static bool GetKeyDown(KeyCode key) => Get(key)?.downFrame == Time.frameCount;
		public static bool GetKeyUp(KeyCode key) => Get(key)?.upFrame == Time.frameCount;
		public static bool GetButton(string buttonName) => Get(buttonName)?.held == true;
		public static bool GetButtonDown(string buttonName) => Get(buttonName)?.downFrame == Time.frameCount;
		public static bool GetButtonUp(string buttonName) => Get(buttonName)?.upFrame == Time.frameCount;
		// As in Unity, of an axis's inputs (the value set for it, its keys) the one farthest from zero counts.
		public static float GetAxis(string axisName)
		{
			float v = axes.TryGetValue(axisName, out var set) ? set : 0f;
			float k = keyAxes.TryGetValue(axisName, out var keys) ? (Array.Exists(keys[1], GetKey) ? 1f : 0f) - (Array.Exists(keys[0], GetKey) ? 1f : 0f) : 0f;
			return Math.Abs(k) > Math.Abs(v) ? k : v;
		}
		/// <summary>
		/// Same as GetAxis here; Unity eases key input toward ±1 in GetAxis through the axis's
		/// sensitivity and gravity, while this stub jumps straight to -1, 0 or 1.
		/// </summary>
		public static float GetAxisRaw(string axisName) => GetAxis(axisName);
	}
}
