// Stand-in for the Unity engine, which is not here: the frame's time, input and screen, which the
// host sets before each frame.
namespace UnityEngine {
	public static class Time {
		public static float deltaTime;
	}

	public static class Screen {
		public static int width, height;
	}

	public enum TouchPhase { Began }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input {
		/// <summary>
		/// Positions from the bottom left of the screen, in pixels.
		/// </summary>
		public static Touch[] touches = new Touch[0];
		internal static string keyDown;

		public static bool GetKeyDown (string name) {
			return name == keyDown;
		}
	}
}
