// Stand-in for Unity's immediate drawing (UnityEngine GL, Material, Gizmos), not a renderer: nothing is drawn,
// the lines of the current frame are kept in GL.lines so that the host can print them.
using System.Collections.Generic;

namespace UnityEngine {

	public class Material {
		public bool SetPass (int pass) { return true; }
	}

	public static class GL {
		public const int LINES = 1;
		public static List<(Vector3 from, Vector3 to, UnityEngine.Color color)> lines = new List<(Vector3, Vector3, UnityEngine.Color)>();
		static UnityEngine.Color color = UnityEngine.Color.white;
		static Vector3? open;
		static bool drawing;

		public static void PushMatrix () { }
		public static void PopMatrix () { }
		public static void LoadOrtho () { }
		public static void Begin (int mode) { drawing = mode == LINES; open = null; }
		public static void Color (UnityEngine.Color c) { color = c; }
		// Every second vertex closes a line.
		public static void Vertex3 (float x, float y, float z) {
			if (!drawing) return;
			Vector3 v = new Vector3(x, y, z);
			if (open == null) open = v;
			else { lines.Add((open.Value, v, color)); open = null; }
		}
		public static void End () { drawing = false; }
	}

	public static class Gizmos {
		public static UnityEngine.Color color = UnityEngine.Color.white;
		public static List<(Vector3 center, float radius, Color color)> spheres = new List<(Vector3, float, Color)>();
		public static void DrawSphere (Vector3 center, float radius) { spheres.Add((center, radius, color)); }
		public static void DrawLine (Vector3 from, Vector3 to) { GL.lines.Add((from, to, color)); }
	}
}
