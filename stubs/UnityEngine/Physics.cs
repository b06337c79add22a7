// Stand-in for Unity's physics and camera (UnityEngine), not the engine: colliders are boxes on the object's position,
// square to the world axes; nothing falls or is pushed. Raycasts, and OnCollisionEnter when two boxes come to overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		internal Vector3 Min { get { return transform.TransformPoint(center) - size / 2; } }
		internal Vector3 Max { get { return transform.TransformPoint(center) + size / 2; } }
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
	}

	public class Collision {
		public GameObject gameObject;
	}

	public static class Physics {
		internal static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

		static List<BoxCollider> Boxes () {
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<BoxCollider>()).Where(c => c.enabled).ToList();
		}

		// The nearest box in the mask; a ray that starts inside a box does not hit it.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask = -1) {
			hit = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			foreach (BoxCollider box in Boxes()) {
				if ((layerMask & (1 << box.gameObject.layer)) == 0) continue;
				float near = float.MinValue, far = float.MaxValue;
				Vector3 min = box.Min, max = box.Max;
				bool miss = false;
				for (int axis = 0; axis < 3 && !miss; axis++) {
					float o = Axis(origin, axis), v = Axis(d, axis), lo = Axis(min, axis), hi = Axis(max, axis);
					if (Math.Abs(v) < 1e-9f) { miss = o < lo || o > hi; continue; }
					float t1 = (lo - o) / v, t2 = (hi - o) / v;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (miss || near > far || near < 0 || near > maxDistance || near >= hit.distance) continue;
				hit.distance = near;
				hit.point = origin + d * near;
			}
			return hit.distance != float.MaxValue;
		}

		static float Axis (Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

		static bool Moving (Collider c) {
			Rigidbody body = c.GetComponent<Rigidbody>();
			return body != null && !body.isKinematic;
		}

		// After the frame's Updates: pairs that have just come to overlap, one of them moving, tell the scripts of both.
		internal static void Collide () {
			List<BoxCollider> boxes = Boxes();
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			var met = new List<(GameObject, GameObject)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider a = boxes[i], b = boxes[j];
					if (a.gameObject == b.gameObject) continue;
					Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
					if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
					now.Add((a, b));
					if (!touching.Contains((a, b)) && (Moving(a) || Moving(b))) met.Add((a.gameObject, b.gameObject));
				}
			touching = now;
			foreach (var (a, b) in met) {
				Tell(a, b);
				Tell(b, a);
			}
		}

		static void Tell (GameObject to, GameObject other) {
			foreach (MonoBehaviour script in to.GetComponents<MonoBehaviour>())
				Engine.Call(script, "OnCollisionEnter", new Collision { gameObject = other });
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;

		// The active camera tagged MainCamera.
		public static Camera main {
			get { return Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		// Perspective from the camera's transform, its vertical fieldOfView and the screen; z is the depth.
		public Vector3 WorldToScreenPoint (Vector3 p) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float k = (float) Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * local.z;
			float aspect = (float) Screen.width / Screen.height;
			return new Vector3((local.x / (k * aspect) + 1) * Screen.width / 2, (local.y / k + 1) * Screen.height / 2, local.z);
		}
	}
}
