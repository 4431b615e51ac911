// Stand-in for the Unity engine's math types (Quaternion), written for this project.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// Rotation as a unit quaternion. Euler angles use Unity's order: a rotation of z degrees
	/// about the z axis, then x about the x axis, then y about the y axis (all in world axes).
	/// </summary>
	public struct Quaternion : IEquatable<Quaternion>
	{
		public const float kEpsilon = 0.000001f;

		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		/// <summary>Euler angles in degrees, each in 0..360; setting replaces the rotation with Euler(value).</summary>
		public Vector3 eulerAngles
		{
			get { return ToEulerDegrees(this); }
			set { this = Euler(value); }
		}

		/// <summary>This rotation with length 1, or identity when the length is (almost) zero.</summary>
		public Quaternion normalized
		{
			get
			{
				float mag = MathF.Sqrt(Dot(this, this));
				if (mag < Mathf.Epsilon)
					return identity;
				return new Quaternion(x / mag, y / mag, z / mag, w / mag);
			}
		}

		public static float Dot(Quaternion a, Quaternion b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		public static Quaternion Euler(float x, float y, float z)
		{
			float hx = x * Mathf.Deg2Rad * 0.5f;
			float hy = y * Mathf.Deg2Rad * 0.5f;
			float hz = z * Mathf.Deg2Rad * 0.5f;
			Quaternion qx = new Quaternion(MathF.Sin(hx), 0f, 0f, MathF.Cos(hx));
			Quaternion qy = new Quaternion(0f, MathF.Sin(hy), 0f, MathF.Cos(hy));
			Quaternion qz = new Quaternion(0f, 0f, MathF.Sin(hz), MathF.Cos(hz));
			// z is applied first, then x, then y.
			return qy * qx * qz;
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		/// <summary>Rotation of angle degrees about axis (the axis need not be unit length).</summary>
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			float mag = axis.magnitude;
			if (mag < Vector3.kEpsilon)
				return identity;
			float half = angle * Mathf.Deg2Rad * 0.5f;
			float s = MathF.Sin(half) / mag;
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(half));
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			return LookRotation(forward, Vector3.up);
		}

		/// <summary>
		/// Rotation whose z axis points along forward and whose y axis lies in the plane of forward
		/// and upwards. Identity for a zero forward; FromToRotation(Vector3.forward, forward) when
		/// upwards is zero or parallel to forward.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			float forwardMag = forward.magnitude;
			if (forwardMag < Vector3.kEpsilon)
				return identity;
			Vector3 f = forward / forwardMag;
			Vector3 r = Vector3.Cross(upwards, f);
			float rMag = r.magnitude;
			if (rMag < Vector3.kEpsilon)
				return FromToRotation(Vector3.forward, f);
			r = r / rMag;
			Vector3 u = Vector3.Cross(f, r);
			// Columns of the rotation matrix are right, up and forward.
			return FromMatrix(r.x, u.x, f.x, r.y, u.y, f.y, r.z, u.z, f.z);
		}

		/// <summary>The shortest-arc rotation that turns fromDirection onto toDirection.</summary>
		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
		{
			float fromMag = fromDirection.magnitude;
			float toMag = toDirection.magnitude;
			if (fromMag < Vector3.kEpsilon || toMag < Vector3.kEpsilon)
				return identity;
			Vector3 f = fromDirection / fromMag;
			Vector3 t = toDirection / toMag;
			float d = Vector3.Dot(f, t);
			if (d > 1f - kEpsilon)
				return identity;
			if (d < -1f + kEpsilon)
			{
				// Opposite directions: half a turn about an axis perpendicular to f, found from the
				// coordinate axis least aligned with f.
				float ax = MathF.Abs(f.x), ay = MathF.Abs(f.y), az = MathF.Abs(f.z);
				Vector3 least;
				if (ax < ay)
					least = ax < az ? Vector3.right : Vector3.forward;
				else
					least = ay < az ? Vector3.up : Vector3.forward;
				Vector3 axis = Vector3.Cross(least, f).normalized;
				return new Quaternion(axis.x, axis.y, axis.z, 0f);
			}
			Vector3 c = Vector3.Cross(f, t);
			return new Quaternion(c.x, c.y, c.z, 1f + d).normalized;
		}

		/// <summary>Inverse of a unit rotation (its conjugate).</summary>
		public static Quaternion Inverse(Quaternion rotation)
		{
			return new Quaternion(-rotation.x, -rotation.y, -rotation.z, rotation.w);
		}

		/// <summary>Angle in degrees (0..180) between two rotations.</summary>
		public static float Angle(Quaternion a, Quaternion b)
		{
			float dot = MathF.Min(MathF.Abs(Dot(a, b)), 1f);
			return dot > 1f - kEpsilon ? 0f : MathF.Acos(dot) * 2f * Mathf.Rad2Deg;
		}

		/// <summary>Spherical interpolation along the shorter arc, t clamped to 0..1.</summary>
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return SlerpUnclamped(a, b, Mathf.Clamp01(t));
		}

		static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t)
		{
			float dot = Dot(a, b);
			if (dot < 0f)
			{
				dot = -dot;
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			}
			float wa, wb;
			if (dot > 0.9995f)
			{
				// Nearly the same rotation: linear interpolation is accurate and avoids dividing by ~0.
				wa = 1f - t;
				wb = t;
			}
			else
			{
				float angle = MathF.Acos(dot);
				float invSin = 1f / MathF.Sin(angle);
				wa = MathF.Sin((1f - t) * angle) * invSin;
				wb = MathF.Sin(t * angle) * invSin;
			}
			Quaternion q = new Quaternion(
				a.x * wa + b.x * wb,
				a.y * wa + b.y * wb,
				a.z * wa + b.z * wb,
				a.w * wa + b.w * wb);
			return q.normalized;
		}

		/// <summary>Turns from towards to by at most maxDegreesDelta degrees.</summary>
		public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
		{
			float angle = Angle(from, to);
			if (angle == 0f)
				return to;
			return SlerpUnclamped(from, to, MathF.Min(1f, maxDegreesDelta / angle));
		}

		/// <summary>Combined rotation: rhs is applied first, then lhs.</summary>
		public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
		{
			return new Quaternion(
				lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
				lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
				lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
				lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			float x2 = rotation.x * 2f;
			float y2 = rotation.y * 2f;
			float z2 = rotation.z * 2f;
			float xx = rotation.x * x2;
			float yy = rotation.y * y2;
			float zz = rotation.z * z2;
			float xy = rotation.x * y2;
			float xz = rotation.x * z2;
			float yz = rotation.y * z2;
			float wx = rotation.w * x2;
			float wy = rotation.w * y2;
			float wz = rotation.w * z2;
			return new Vector3(
				(1f - (yy + zz)) * point.x + (xy - wz) * point.y + (xz + wy) * point.z,
				(xy + wz) * point.x + (1f - (xx + zz)) * point.y + (yz - wx) * point.z,
				(xz - wy) * point.x + (yz + wx) * point.y + (1f - (xx + yy)) * point.z);
		}

		// Quaternion from a rotation matrix given row by row.
		static Quaternion FromMatrix(float m00, float m01, float m02, float m10, float m11, float m12, float m20, float m21, float m22)
		{
			float trace = m00 + m11 + m22;
			Quaternion q;
			if (trace > 0f)
			{
				float s = MathF.Sqrt(trace + 1f) * 2f;
				q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			}
			else if (m00 > m11 && m00 > m22)
			{
				float s = MathF.Sqrt(1f + m00 - m11 - m22) * 2f;
				q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			}
			else if (m11 > m22)
			{
				float s = MathF.Sqrt(1f + m11 - m00 - m22) * 2f;
				q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			}
			else
			{
				float s = MathF.Sqrt(1f + m22 - m00 - m11) * 2f;
				q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return q.normalized;
		}

		// Euler angles (Unity's ZXY order) in degrees, each wrapped to 0..360.
		static Vector3 ToEulerDegrees(Quaternion q)
		{
			// The rotation matrix is Ry * Rx * Rz, whose entries give:
			// m12 = -sin(x); m02, m22 = sin(y)cos(x), cos(y)cos(x); m10, m11 = sin(z)cos(x), cos(z)cos(x).
			float xx = q.x * q.x, yy = q.y * q.y, zz = q.z * q.z;
			float xy = q.x * q.y, xz = q.x * q.z, yz = q.y * q.z;
			float wx = q.w * q.x, wy = q.w * q.y, wz = q.w * q.z;
			float m00 = 1f - 2f * (yy + zz);
			float m02 = 2f * (xz + wy);
			float m10 = 2f * (xy + wz);
			float m11 = 1f - 2f * (xx + zz);
			float m12 = 2f * (yz - wx);
			float m20 = 2f * (xz - wy);
			float m22 = 1f - 2f * (xx + yy);

			float cosX = MathF.Sqrt(m10 * m10 + m11 * m11);
			float ex = MathF.Atan2(-m12, cosX);
			float ey, ez;
			if (cosX > 0.0005f)
			{
				ey = MathF.Atan2(m02, m22);
				ez = MathF.Atan2(m10, m11);
			}
			else
			{
				// Looking straight up or down: y and z turn about the same axis, so put it all in y.
				ey = MathF.Atan2(-m20, m00);
				ez = 0f;
			}
			return new Vector3(MakePositive(ex * Mathf.Rad2Deg), MakePositive(ey * Mathf.Rad2Deg), MakePositive(ez * Mathf.Rad2Deg));
		}

		// Wraps degrees from -180..180 to 0..360, leaving float noise just below 0 alone as Unity does.
		static float MakePositive(float degrees)
		{
			const float negativeFlip = -0.0001f * Mathf.Rad2Deg;
			const float positiveFlip = 360f + negativeFlip;
			if (degrees < negativeFlip)
				degrees += 360f;
			else if (degrees > positiveFlip)
				degrees -= 360f;
			return degrees;
		}

		public override bool Equals(object other)
		{
			return other is Quaternion q && Equals(q);
		}

		public bool Equals(Quaternion other)
		{
			return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z) && w.Equals(other.w);
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
		}
	}
}
