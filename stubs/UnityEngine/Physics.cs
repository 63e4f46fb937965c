// Stand-in for Unity's physics: rays against axis-aligned boxes, and bodies that keep their velocities (the host moves them).
using System;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Raycast runs a slab test on the box of every enabled collider on matching active objects and
	/// keeps the nearest hit. Rigidbody forces only change stored velocities.
	/// </summary>
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public struct LayerMask {
		int mask;
		public static implicit operator int(LayerMask m) => m.mask;
		public static implicit operator LayerMask(int i) => new LayerMask { mask = i };
	}

	public struct RaycastHit {
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		/** The nearest enabled collider on an active object of the mask's layers, each a box from its transform's position and scale */
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo = default;
			Vector3 d = direction / direction.magnitude;
			float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
			foreach (Collider c in Engine.objects.Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0)
				.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled)) {
				Vector3 p = c.transform.position, s = c.transform.localScale / 2;
				float[] lo = { p.x - s.x, p.y - s.y, p.z - s.z }, hi = { p.x + s.x, p.y + s.y, p.z + s.z };
				float near = 0, far = distance;
				int axis = -1;
				for (int i = 0; i < 3 && near <= far; i++) {
					if (dir[i] == 0) {
						if (o[i] < lo[i] || o[i] > hi[i]) far = -1;
						continue;
					}
					float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
					if (Math.Min(t1, t2) > near) {
						near = Math.Min(t1, t2);
						axis = i;
					}
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (axis < 0 || near > far) continue;
				float[] n = new float[3];
				n[axis] = -Math.Sign(dir[axis]);
				hitInfo = new RaycastHit { point = origin + d * near, normal = new Vector3(n[0], n[1], n[2]), distance = near, collider = c };
				distance = near;
			}
			return hitInfo.collider != null;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1, drag, angularDrag;
		public bool isKinematic;

		public void WakeUp() { }
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += Change(force, mode);
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(transform.rotation * force, mode);
		/// <summary>
		/// Torque is divided by mass, where Unity uses the body's inertia tensor.
		/// </summary>
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => angularVelocity += Change(torque, mode);
		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => AddTorque(transform.rotation * torque, mode);

		/** The change of velocity that a push gives a body that is not kinematic */
		Vector3 Change(Vector3 f, ForceMode mode) {
			if (isKinematic) return Vector3.zero;
			switch (mode) {
				case ForceMode.VelocityChange: return f;
				case ForceMode.Impulse: return f / mass;
				case ForceMode.Acceleration: return f * Time.deltaTime;
				default: return f * Time.deltaTime / mass;
			}
		}
	}

	public class Collider : Component {
		public bool enabled = true, isTrigger;
	}

	public class BoxCollider : Collider { }

	public class WheelCollider : Collider {
		public float motorTorque, brakeTorque, suspensionDistance, mass;
		public bool isGrounded;
	}

	public class Collision {
		public GameObject gameObject;
	}
}
