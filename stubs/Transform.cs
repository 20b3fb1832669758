// Stand-in for Unity's Transform: parent and children, local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 vLocalPosition, vLocalScale = new Vector3(1, 1, 1);
		internal Quaternion qLocalRotation = Quaternion.identity;
		internal Transform pParent;
		internal List<Transform> aChildren = new List<Transform>();

		public Transform parent
		{
			get { return pParent; }
			set
			{
				// Only world position and rotation are carried across a change of parent, and
				// localScale keeps its value. Unity also adjusts localScale so that the world
				// scale stays the same.
				Vector3 vPosition = position;
				Quaternion qRotation = rotation;
				pParent?.aChildren.Remove(this);
				pParent = value;
				pParent?.aChildren.Add(this);
				position = vPosition;
				rotation = qRotation;
			}
		}
		public Vector3 localPosition { get { return vLocalPosition; } set { vLocalPosition = value; } }
		public Quaternion localRotation { get { return qLocalRotation; } set { qLocalRotation = value.Normalized(); } }
		public Vector3 localScale { get { return vLocalScale; } set { vLocalScale = value; } }
		public Vector3 localEulerAngles { get { return qLocalRotation.eulerAngles; } set { qLocalRotation = Quaternion.Euler(value); } }

		/// <summary>Maps a local point of this transform to world space.</summary>
		internal Vector3 TransformPoint(Vector3 v)
		{
			Vector3 vScaled = new Vector3(v.x * vLocalScale.x, v.y * vLocalScale.y, v.z * vLocalScale.z);
			Vector3 vParentSpace = qLocalRotation * vScaled + vLocalPosition;
			return pParent == null ? vParentSpace : pParent.TransformPoint(vParentSpace);
		}
		internal Vector3 InverseTransformPoint(Vector3 v)
		{
			if (pParent != null) v = pParent.InverseTransformPoint(v);
			v = qLocalRotation.Inverse() * (v - vLocalPosition);
			return new Vector3(v.x / vLocalScale.x, v.y / vLocalScale.y, v.z / vLocalScale.z);
		}
		public Vector3 position
		{
			get { return TransformPoint(Vector3.zero); }
			set { vLocalPosition = pParent == null ? value : pParent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return pParent == null ? qLocalRotation : pParent.rotation * qLocalRotation; }
			set { qLocalRotation = pParent == null ? value.Normalized() : pParent.rotation.Inverse() * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
		public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }

		public void Translate(Vector3 v, Transform relativeTo)
		{
			position = position + (relativeTo == null ? v : relativeTo.rotation * v);
		}
		public void Rotate(Vector3 vEuler) { qLocalRotation = qLocalRotation * Quaternion.Euler(vEuler); }

		public IEnumerator GetEnumerator() { return aChildren.ToArray().GetEnumerator(); }
	}
}
