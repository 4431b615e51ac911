// Stand-in for the Unity engine's math types (Rect, Bounds, Ray), written for this project.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>2D rectangle given by its minimum corner (x, y) and its width and height.</summary>
	public struct Rect : IEquatable<Rect>
	{
		float m_XMin;
		float m_YMin;
		float m_Width;
		float m_Height;

		public Rect(float x, float y, float width, float height)
		{
			m_XMin = x;
			m_YMin = y;
			m_Width = width;
			m_Height = height;
		}

		public float x { get { return m_XMin; } set { m_XMin = value; } }
		public float y { get { return m_YMin; } set { m_YMin = value; } }
		public float width { get { return m_Width; } set { m_Width = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }

		public Vector2 size
		{
			get { return new Vector2(m_Width, m_Height); }
			set { m_Width = value.x; m_Height = value.y; }
		}

		public override bool Equals(object other)
		{
			return other is Rect r && Equals(r);
		}

		public bool Equals(Rect other)
		{
			return m_XMin.Equals(other.m_XMin) && m_YMin.Equals(other.m_YMin) && m_Width.Equals(other.m_Width) && m_Height.Equals(other.m_Height);
		}

		public override int GetHashCode()
		{
			return m_XMin.GetHashCode() ^ (m_Width.GetHashCode() << 2) ^ (m_YMin.GetHashCode() >> 2) ^ (m_Height.GetHashCode() >> 1);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", m_XMin, m_YMin, m_Width, m_Height);
		}
	}

	/// <summary>Axis-aligned box given by its centre and extents (half its size).</summary>
	public struct Bounds : IEquatable<Bounds>
	{
		Vector3 m_Center;
		Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			m_Center = center;
			m_Extents = size * 0.5f;
		}

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }

		/// <summary>Half the size of the box.</summary>
		public Vector3 extents { get { return m_Extents; } set { m_Extents = value; } }

		/// <summary>Minimum corner; setting it keeps max where it is.</summary>
		public Vector3 min { get { return m_Center - m_Extents; } set { SetMinMax(value, max); } }

		/// <summary>Maximum corner; setting it keeps min where it is.</summary>
		public Vector3 max { get { return m_Center + m_Extents; } set { SetMinMax(min, value); } }

		public void SetMinMax(Vector3 min, Vector3 max)
		{
			m_Extents = (max - min) * 0.5f;
			m_Center = min + m_Extents;
		}

		/// <summary>True when the point is inside the box or on its surface.</summary>
		public bool Contains(Vector3 point)
		{
			Vector3 lo = min;
			Vector3 hi = max;
			return point.x >= lo.x && point.x <= hi.x
				&& point.y >= lo.y && point.y <= hi.y
				&& point.z >= lo.z && point.z <= hi.z;
		}

		/// <summary>True when the two boxes overlap or touch.</summary>
		public bool Intersects(Bounds bounds)
		{
			Vector3 lo = min, hi = max;
			Vector3 otherLo = bounds.min, otherHi = bounds.max;
			return lo.x <= otherHi.x && hi.x >= otherLo.x
				&& lo.y <= otherHi.y && hi.y >= otherLo.y
				&& lo.z <= otherHi.z && hi.z >= otherLo.z;
		}

		/// <summary>Grows the box to include the point.</summary>
		public void Encapsulate(Vector3 point)
		{
			SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point));
		}

		/// <summary>Grows the size of the box by amount along each axis.</summary>
		public void Expand(float amount)
		{
			extents += Vector3.one * amount * 0.5f;
		}

		/// <summary>The point of the box nearest to point; a point inside is returned unchanged.</summary>
		public Vector3 ClosestPoint(Vector3 point)
		{
			Vector3 lo = min;
			Vector3 hi = max;
			return new Vector3(
				Mathf.Clamp(point.x, lo.x, hi.x),
				Mathf.Clamp(point.y, lo.y, hi.y),
				Mathf.Clamp(point.z, lo.z, hi.z));
		}

		/// <summary>
		/// Slab test. When true, distance is how far along the ray it enters the box; this is negative
		/// when the ray starts inside the box (as in Unity). When false, distance is 0.
		/// </summary>
		public bool IntersectRay(Ray ray, out float distance)
		{
			distance = 0f;
			Vector3 origin = ray.origin;
			Vector3 dir = ray.direction;
			Vector3 lo = min;
			Vector3 hi = max;
			float tMin = float.NegativeInfinity;
			float tMax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (MathF.Abs(dir[i]) > Vector3.kEpsilon)
				{
					float inv = 1f / dir[i];
					float t0 = (lo[i] - origin[i]) * inv;
					float t1 = (hi[i] - origin[i]) * inv;
					if (t0 > t1)
					{
						float tmp = t0;
						t0 = t1;
						t1 = tmp;
					}
					if (t0 > tMin)
						tMin = t0;
					if (t1 < tMax)
						tMax = t1;
					if (tMin > tMax || tMax < 0f)
						return false;
				}
				else if (origin[i] < lo[i] || origin[i] > hi[i])
				{
					// Parallel to this slab and outside it.
					return false;
				}
			}
			distance = tMin;
			return true;
		}

		public override bool Equals(object other)
		{
			return other is Bounds b && Equals(b);
		}

		public bool Equals(Bounds other)
		{
			return m_Center.Equals(other.m_Center) && m_Extents.Equals(other.m_Extents);
		}

		public override int GetHashCode()
		{
			return m_Center.GetHashCode() ^ (m_Extents.GetHashCode() << 2);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "Center: {0}, Extents: {1}", m_Center, m_Extents);
		}
	}

	/// <summary>Half-line from origin along a unit direction.</summary>
	public struct Ray
	{
		Vector3 m_Origin;
		Vector3 m_Direction;

		/// <summary>The direction is stored normalized.</summary>
		public Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }

		/// <summary>Unit direction; a value set here is normalized.</summary>
		public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }

		/// <summary>The point distance units along the ray.</summary>
		public Vector3 GetPoint(float distance)
		{
			return m_Origin + m_Direction * distance;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "Origin: {0}, Dir: {1}", m_Origin, m_Direction);
		}
	}
}
