// Stand-in for the Unity engine: colliders and bounds. No physics runs; a collider keeps its shape
// and gives its world bounds from its object's placement.
using System;

namespace UnityEngine
{
	public partial struct Bounds
	{
		Vector3 _center, _extents;
		public Bounds(Vector3 center, Vector3 size) { _center = center; _extents = size * 0.5f; }
		public Vector3 center { get { return _center; } set { _center = value; } }
		public Vector3 size { get { return _extents * 2f; } set { _extents = value * 0.5f; } }
		public Vector3 extents { get { return _extents; } set { _extents = value; } }
		public Vector3 min { get { return _center - _extents; } }
		public Vector3 max { get { return _center + _extents; } }
		public bool Contains(Vector3 p)
		{
			Vector3 lo = min, hi = max;
			return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y && p.z >= lo.z && p.z <= hi.z;
		}
		public void Encapsulate(Vector3 p)
		{
			Vector3 lo = Vector3.Min(min, p), hi = Vector3.Max(max, p);
			_center = (lo + hi) * 0.5f;
			_extents = (hi - lo) * 0.5f;
		}
	}

	public abstract partial class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		/// <summary>The world-space box around the collider.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 c, half;
				LocalBox(out c, out half);
				Bounds b = new Bounds(transform.TransformPoint(c), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z)));
				return b;
			}
		}
		internal abstract void LocalBox(out Vector3 center, out Vector3 halfSize);
	}

	public partial class BoxCollider : Collider
	{
		[SerializeField] Vector3 m_Center = Vector3.zero;
		[SerializeField] Vector3 m_Size = Vector3.one;
		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; } }
		internal override void LocalBox(out Vector3 c, out Vector3 half) { c = m_Center; half = m_Size * 0.5f; }
	}

	public partial class SphereCollider : Collider
	{
		[SerializeField] Vector3 m_Center = Vector3.zero;
		[SerializeField] float m_Radius = 0.5f;
		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public float radius { get { return m_Radius; } set { m_Radius = value; } }
		internal override void LocalBox(out Vector3 c, out Vector3 half) { c = m_Center; half = Vector3.one * m_Radius; }
	}

	public partial class CapsuleCollider : Collider
	{
		[SerializeField] Vector3 m_Center = Vector3.zero;
		[SerializeField] float m_Radius = 0.5f;
		[SerializeField] float m_Height = 2f;
		[SerializeField] int m_Direction = 1;
		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public float radius { get { return m_Radius; } set { m_Radius = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }
		// 0, 1, 2: the capsule's length lies along x, y or z.
		public int direction { get { return m_Direction; } set { m_Direction = value; } }
		internal override void LocalBox(out Vector3 c, out Vector3 half)
		{
			c = m_Center;
			half = Vector3.one * m_Radius;
			half[m_Direction] = Math.Max(m_Radius, m_Height * 0.5f);
		}
	}
}
