// Stand-in for Unity's physics: colliders are the boxes of their objects' blank meshes, raycasts
// find the nearest box, and the CharacterController sweeps its box axis by axis.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>An axis-aligned world box.</summary>
	internal struct Box
	{
		public Vector3 min, max;
		public bool Overlaps(Box b, int uSkipAxis)
		{
			for (int a = 0; a < 3; a++)
				if (a != uSkipAxis && (min[a] >= b.max[a] - 1e-4f || max[a] <= b.min[a] + 1e-4f)) return false;
			return true;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>Its mesh's box through the transform; false where there is no mesh.</summary>
		internal virtual bool GetBox(out Box box)
		{
			box = new Box();
			MeshFilter filter = (MeshFilter)GetComponent(typeof(MeshFilter));
			if (filter == null || filter.mesh == null) return false;
			Vector3 c = filter.mesh.center, h = filter.mesh.size * 0.5f;
			box.min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			box.max = -box.min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 v = transform.TransformPoint(new Vector3(c.x + ((i & 1) == 0 ? -h.x : h.x), c.y + ((i & 2) == 0 ? -h.y : h.y), c.z + ((i & 4) == 0 ? -h.z : h.z)));
				for (int a = 0; a < 3; a++) { box.min[a] = Math.Min(box.min[a], v[a]); box.max[a] = Math.Max(box.max[a], v[a]); }
			}
			return true;
		}
		/// <summary>The centre of its box, for the host.</summary>
		public bool GetBounds(out Vector3 vCentre)
		{
			bool bHas = GetBox(out Box box);
			vCentre = (box.min + box.max) * 0.5f;
			return bHas;
		}
		internal static IEnumerable<Collider> Solid() { return Engine.FindAll<Collider>().Where(c => c.enabled && !(c is CharacterController)); }
	}

	public class MeshCollider : Collider { }

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider.transform; } }
		public float distance { get; internal set; }
	}

	public class ControllerColliderHit
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		public static bool Raycast(Ray ray, out RaycastHit hit, float fDistance)
		{
			return Raycast(ray, out hit, fDistance, ~(1 << 2));
		}
		/// <summary>The nearest box hit within fDistance; a ray that starts inside a box does not hit it.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float fDistance, int uLayerMask)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Collider.Solid())
			{
				if ((uLayerMask & (1 << c.gameObject.layer)) == 0 || !c.GetBox(out Box box)) continue;
				float fNear = 0, fFar = float.MaxValue;
				bool bInside = true;
				for (int a = 0; a < 3 && fNear <= fFar; a++)
				{
					if (ray.origin[a] <= box.min[a] || ray.origin[a] >= box.max[a]) bInside = false;
					if (Math.Abs(ray.direction[a]) < 1e-7f)
					{
						if (ray.origin[a] < box.min[a] || ray.origin[a] > box.max[a]) fNear = float.MaxValue;
						continue;
					}
					float f1 = (box.min[a] - ray.origin[a]) / ray.direction[a], f2 = (box.max[a] - ray.origin[a]) / ray.direction[a];
					fNear = Math.Max(fNear, Math.Min(f1, f2));
					fFar = Math.Min(fFar, Math.Max(f1, f2));
				}
				if (!bInside && fNear <= fFar && fNear <= fDistance && fNear < hit.distance)
					hit = new RaycastHit { collider = c, distance = fNear };
			}
			return hit.collider != null;
		}
	}

	/// <summary>A box 2*radius wide and max(height, 2*radius) tall around center.</summary>
	public class CharacterController : Collider
	{
		public float radius = 0.5f, height = 2;
		public Vector3 center;
		public bool isGrounded { get; private set; }

		Box OwnBox()
		{
			Vector3 c = transform.position + transform.rotation * center;
			float fHalf = Math.Max(height, 2 * radius) / 2;
			return new Box { min = new Vector3(c.x - radius, c.y - fHalf, c.z - radius), max = new Vector3(c.x + radius, c.y + fHalf, c.z + radius) };
		}

		/// <summary>
		/// Lifts the box onto a collider it overlaps at its feet, then sweeps y, x and z against the
		/// collider boxes, and sends OnControllerColliderHit once for each collider that stopped it.
		/// </summary>
		public void Move(Vector3 vMotion)
		{
			List<KeyValuePair<Collider, Box>> aBoxes = new List<KeyValuePair<Collider, Box>>();
			foreach (Collider c in Collider.Solid())
				if (c.GetBox(out Box b)) aBoxes.Add(new KeyValuePair<Collider, Box>(c, b));
			Box me = OwnBox();
			Vector3 vMoved = Vector3.zero;
			float fCentreY = (me.min.y + me.max.y) / 2;
			foreach (var kv in aBoxes)
				if (me.Overlaps(kv.Value, -1) && kv.Value.max.y > me.min.y && kv.Value.max.y <= fCentreY)
					vMoved.y = Math.Max(vMoved.y, kv.Value.max.y - me.min.y);
			me.min.y += vMoved.y; me.max.y += vMoved.y;

			List<Collider> aHit = new List<Collider>();
			isGrounded = false;
			foreach (int a in new[] { 1, 0, 2 })
			{
				float fStep = vMotion[a];
				if (fStep == 0) continue;
				List<Collider> aStoppers = new List<Collider>();
				foreach (var kv in aBoxes)
				{
					if (!me.Overlaps(kv.Value, a)) continue;
					float fRoom = fStep > 0 ? kv.Value.min[a] - me.max[a] : kv.Value.max[a] - me.min[a];
					if (fStep > 0 ? fRoom < -1e-4f || fRoom > fStep : fRoom > 1e-4f || fRoom < fStep) continue;
					if (Math.Abs(fRoom - fStep) > 1e-5f) aStoppers.Clear();
					fStep = fRoom;
					aStoppers.Add(kv.Key);
				}
				if (aStoppers.Count > 0 && a == 1 && vMotion.y < 0) isGrounded = true;
				foreach (Collider c in aStoppers) if (!aHit.Contains(c)) aHit.Add(c);
				me.min[a] += fStep; me.max[a] += fStep;
				vMoved[a] += fStep;
			}
			transform.position = transform.position + vMoved;
			foreach (Collider c in aHit)
				gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = c });
		}
	}
}
