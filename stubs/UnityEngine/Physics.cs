// Stands in for the Unity engine: positions, the camera, taps and ray casts against box colliders.
namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;
	}

	public struct RaycastHit {
		public Transform transform;
		public float distance;
	}

	public class BoxCollider : Component {
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public static class Input {
		// Set from the host side: whether the button is held, and where.
		public static bool pressed;
		public static Vector3 mousePosition;

		public static bool GetMouseButton(int button) {
			return button == 0 && pressed;
		}
	}

	// Looks along +z; a screen point is the x and y it looks through.
	public class Camera : Component {
		public static Camera main {
			get {
				foreach (GameObject gameObject in Engine.objects) {
					Camera camera = gameObject.GetComponent<Camera>();
					if (camera != null && gameObject.active) return camera;
				}
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position) {
			Ray ray = new Ray();
			ray.origin = new Vector3(position.x, position.y, transform.position.z);
			ray.direction = new Vector3(0, 0, 1);
			return ray;
		}
	}

	public static class Physics {
		// The nearest box of an active object that the ray, going straight into the scene, passes through.
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = new RaycastHit();
			foreach (GameObject gameObject in Engine.objects) {
				BoxCollider box = gameObject.GetComponent<BoxCollider>();
				if (box == null || !gameObject.active) continue;
				Vector3 center = gameObject.transform.position + box.center;
				float distance = center.z - box.size.z / 2 - ray.origin.z;
				if (System.Math.Abs(ray.origin.x - center.x) > box.size.x / 2 || System.Math.Abs(ray.origin.y - center.y) > box.size.y / 2) continue;
				if (distance < 0 || (hit.transform != null && distance >= hit.distance)) continue;
				hit.transform = gameObject.transform;
				hit.distance = distance;
			}
			return hit.transform != null;
		}
	}
}
