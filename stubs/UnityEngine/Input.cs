// Stand-in for the Unity engine (UnityEngine namespace): input from the host's commands, the
// screen and time. KeyCode keeps Unity's numbers; mouse buttons are KeyCode.Mouse0 and on for the
// key calls.
using System;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39,
		LeftParen = 40, RightParen = 41, Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
		LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
		Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304,
		RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
		RightApple = 309, LeftApple = 310, LeftWindows = 311, RightWindows = 312, AltGr = 313,
		Help = 315, Print = 316, SysReq = 317, Break = 318, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
		JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Host.held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Host.down.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return Host.up.Contains(KeyCode.Mouse0 + button); }

		/// <summary>"Mouse X" and "Mouse Y": the pointer's movement since the last frame, up positive.</summary>
		public static float GetAxisRaw(string axisName)
		{
			// Gives the pointer's movement in raw pixels, whereas Unity multiplies Mouse X and
			// Mouse Y by each axis's sensitivity from the Input Manager.
			if (axisName == "Mouse X") return Host.mouseDelta.x;
			if (axisName == "Mouse Y") return -Host.mouseDelta.y;
			throw new ArgumentException("Input Axis " + axisName + " is not setup.");
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 in this stub, unlike Unity, where width and height report the real
		/// window or screen.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static bool lockCursor;
		public static bool showCursor = true;
	}

	public static class Time
	{
		internal static double now, unscaled;
		public static float timeScale = 1;
		public static float deltaTime { get; private set; }
		public static float time { get { return (float)now; } }
		public static float realtimeSinceStartup { get { return (float)unscaled; } }
		public static int frameCount { get; private set; }

		internal static void Step()
		{
			// Every frame advances exactly 0.02 s, scaled and unscaled, unlike Unity, which
			// measures the real time between frames.
			frameCount++;
			deltaTime = Host.FrameTime * timeScale;
			now += 0.02 * timeScale;
			unscaled += 0.02;
		}

		internal static void Reset()
		{
			now = unscaled = 0;
			timeScale = 1;
			deltaTime = 0;
			frameCount = 0;
		}
	}
}
