// Stand-in for UnityEngine's Input (Unity engine is absent): mouse and keys are set by the host through
// UnityEngine.StandIn.InputDriver; button down/up are edges between frames; there are no touches.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow, Mouse0, Mouse1,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public struct Touch
	{
		public Vector2 position { get; }
		public Vector2 deltaPosition { get; }
	}

	public static class Input
	{
		public static Vector3 mousePosition => StandIn.InputDriver.s_Mouse;
		/// <summary>
		/// Only button 0 exists here. Buttons 1 and 2, which Unity reports, always read as up.
		/// </summary>
		public static bool GetMouseButton(int _Button) => _Button == 0 && StandIn.InputDriver.s_Held;
		public static bool GetMouseButtonDown(int _Button) => _Button == 0 && StandIn.InputDriver.s_Held && !StandIn.InputDriver.s_WasHeld;
		public static bool GetMouseButtonUp(int _Button) => _Button == 0 && !StandIn.InputDriver.s_Held && StandIn.InputDriver.s_WasHeld;
		public static bool GetKeyDown(KeyCode _Key) => StandIn.InputDriver.s_Keys.Contains(_Key);
		public static int touchCount => 0;
		public static Touch GetTouch(int _Index) => default;
	}
}

namespace UnityEngine.StandIn
{
	public static class InputDriver
	{
		internal static Vector3 s_Mouse;
		internal static bool s_Held, s_WasHeld;
		internal static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();

		public static void SetMouse(Vector3 _Position, bool _Held) { s_Mouse = _Position; s_Held = _Held; }
		public static void PressKey(KeyCode _Key) => s_Keys.Add(_Key);
		public static void EndFrame() { s_WasHeld = s_Held; s_Keys.Clear(); }
		public static void Reset() { s_Mouse = Vector3.zero; s_Held = s_WasHeld = false; s_Keys.Clear(); }
	}
}
