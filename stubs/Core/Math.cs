// Stand-in for Sce.PlayStation.Core: math types (vectors, matrix, quaternion, colour, rectangle, FMath),
// with real arithmetic. Matrix4 is column-major: ColumnX = (M11,M12,M13,M14), ColumnW holds the
// translation, points are column vectors, so (A * B) * v = A * (B * v).
using System;

namespace Sce.PlayStation.Core
{
	public struct Vector2
	{
		public float X, Y;
		public Vector2(float x, float y) { X = x; Y = y; }
		public static Vector2 Abs(Vector2 v) { return new Vector2(Math.Abs(v.X), Math.Abs(v.Y)); }
	}

	public struct Vector3
	{
		public float X, Y, Z;
		public static readonly Vector3 Zero = new Vector3(0, 0, 0);
		public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }
		public float Dot(Vector3 v) { return X * v.X + Y * v.Y + Z * v.Z; }
		public Vector3 Cross(Vector3 v) { return new Vector3(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X); }
	}

	public struct Vector4
	{
		public float X, Y, Z, W;
		public Vector4(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
		public Vector4(Vector3 v, float w) { X = v.X; Y = v.Y; Z = v.Z; W = w; }
		public Vector3 Xyz { get { return new Vector3(X, Y, Z); } }
		public float Length() { return (float)Math.Sqrt(X * X + Y * Y + Z * Z + W * W); }
		public Vector4 Normalize() { return this * (1.0f / Length()); }
		public static Vector4 Lerp(Vector4 a, Vector4 b, float t) { return a + (b - a) * t; }
		public static Vector4 operator +(Vector4 a, Vector4 b) { return new Vector4(a.X + b.X, a.Y + b.Y, a.Z + b.Z, a.W + b.W); }
		public static Vector4 operator -(Vector4 a, Vector4 b) { return new Vector4(a.X - b.X, a.Y - b.Y, a.Z - b.Z, a.W - b.W); }
		public static Vector4 operator -(Vector4 a) { return new Vector4(-a.X, -a.Y, -a.Z, -a.W); }
		public static Vector4 operator *(Vector4 a, Vector4 b) { return new Vector4(a.X * b.X, a.Y * b.Y, a.Z * b.Z, a.W * b.W); }
		public static Vector4 operator *(Vector4 a, float f) { return new Vector4(a.X * f, a.Y * f, a.Z * f, a.W * f); }
		public static Vector4 operator *(float f, Vector4 a) { return a * f; }
		public static Vector4 operator /(Vector4 a, float f) { return a * (1.0f / f); }
		public static bool operator ==(Vector4 a, Vector4 b) { return a.X == b.X && a.Y == b.Y && a.Z == b.Z && a.W == b.W; }
		public static bool operator !=(Vector4 a, Vector4 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector4 && this == (Vector4)o; }
		public override int GetHashCode() { return X.GetHashCode() ^ Y.GetHashCode() ^ Z.GetHashCode() ^ W.GetHashCode(); }
	}

	public struct Quaternion
	{
		public float X, Y, Z, W;
		public Matrix4 ToMatrix4()
		{
			return new Matrix4(
				1 - 2 * (Y * Y + Z * Z), 2 * (X * Y + Z * W), 2 * (X * Z - Y * W), 0,
				2 * (X * Y - Z * W), 1 - 2 * (X * X + Z * Z), 2 * (Y * Z + X * W), 0,
				2 * (X * Z + Y * W), 2 * (Y * Z - X * W), 1 - 2 * (X * X + Y * Y), 0,
				0, 0, 0, 1);
		}
	}

	public struct Matrix4
	{
		public float M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44;

		public Matrix4(float m11, float m12, float m13, float m14, float m21, float m22, float m23, float m24,
			float m31, float m32, float m33, float m34, float m41, float m42, float m43, float m44)
		{
			M11 = m11; M12 = m12; M13 = m13; M14 = m14; M21 = m21; M22 = m22; M23 = m23; M24 = m24;
			M31 = m31; M32 = m32; M33 = m33; M34 = m34; M41 = m41; M42 = m42; M43 = m43; M44 = m44;
		}
		public Matrix4(Vector4 x, Vector4 y, Vector4 z, Vector4 w)
			: this(x.X, x.Y, x.Z, x.W, y.X, y.Y, y.Z, y.W, z.X, z.Y, z.Z, z.W, w.X, w.Y, w.Z, w.W) { }
		public Matrix4(Vector3 x, Vector3 y, Vector3 z, Vector3 w)
			: this(new Vector4(x, 0), new Vector4(y, 0), new Vector4(z, 0), new Vector4(w, 1)) { }

		public static readonly Matrix4 Identity = new Matrix4(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1);

		public Vector4 ColumnX { get { return new Vector4(M11, M12, M13, M14); } set { M11 = value.X; M12 = value.Y; M13 = value.Z; M14 = value.W; } }
		public Vector4 ColumnY { get { return new Vector4(M21, M22, M23, M24); } set { M21 = value.X; M22 = value.Y; M23 = value.Z; M24 = value.W; } }
		public Vector4 ColumnZ { get { return new Vector4(M31, M32, M33, M34); } set { M31 = value.X; M32 = value.Y; M33 = value.Z; M34 = value.W; } }
		public Vector4 ColumnW { get { return new Vector4(M41, M42, M43, M44); } set { M41 = value.X; M42 = value.Y; M43 = value.Z; M44 = value.W; } }

		// Element [column c, row r], both 0-3.
		float this[int c, int r]
		{
			get { Vector4 v = c == 0 ? ColumnX : c == 1 ? ColumnY : c == 2 ? ColumnZ : ColumnW; return r == 0 ? v.X : r == 1 ? v.Y : r == 2 ? v.Z : v.W; }
			set
			{
				Vector4 v = c == 0 ? ColumnX : c == 1 ? ColumnY : c == 2 ? ColumnZ : ColumnW;
				if (r == 0) v.X = value; else if (r == 1) v.Y = value; else if (r == 2) v.Z = value; else v.W = value;
				if (c == 0) ColumnX = v; else if (c == 1) ColumnY = v; else if (c == 2) ColumnZ = v; else ColumnW = v;
			}
		}

		public static Matrix4 operator *(Matrix4 a, Matrix4 b)
		{
			var m = new Matrix4();
			for (int c = 0; c < 4; c++)
				for (int r = 0; r < 4; r++)
					m[c, r] = a[0, r] * b[c, 0] + a[1, r] * b[c, 1] + a[2, r] * b[c, 2] + a[3, r] * b[c, 3];
			return m;
		}
		public static Matrix4 Multiply(Matrix4 a, Matrix4 b) { return a * b; }
		public static void Multiply(ref Matrix4 a, ref Matrix4 b, out Matrix4 result) { result = a * b; }
		public static void Multiply(ref Matrix4 a, float f, out Matrix4 result) { result = a * f; }

		public Vector4 Transform(Vector4 v) { return ColumnX * v.X + ColumnY * v.Y + ColumnZ * v.Z + ColumnW * v.W; }
		public Vector4 TransformProjection(Vector4 v) { Vector4 t = Transform(v); return t * (1.0f / t.W); }
		public Vector3 TransformPoint(Vector3 v) { return Transform(new Vector4(v, 1)).Xyz; }
		public Vector3 TransformVector(Vector3 v) { return Transform(new Vector4(v, 0)).Xyz; }
		public Vector2 TransformPoint(Vector2 v) { Vector4 t = Transform(new Vector4(v.X, v.Y, 0, 1)); return new Vector2(t.X, t.Y); }
		public Vector2 TransformVector(Vector2 v) { Vector4 t = Transform(new Vector4(v.X, v.Y, 0, 0)); return new Vector2(t.X, t.Y); }
		public static Vector2 TransformPoint(Matrix4 m, Vector2 v) { return m.TransformPoint(v); }

		public Matrix4 Transpose()
		{
			var m = new Matrix4();
			for (int c = 0; c < 4; c++)
				for (int r = 0; r < 4; r++)
					m[c, r] = this[r, c];
			return m;
		}
		public static Matrix4 Transpose(Matrix4 m) { return m.Transpose(); }

		// Cofactor expansion; a singular matrix gives infinities, as there is no check.
		public Matrix4 Inverse()
		{
			var inv = new Matrix4();
			for (int c = 0; c < 4; c++)
				for (int r = 0; r < 4; r++)
					inv[r, c] = ((r + c) % 2 == 0 ? 1 : -1) * Minor(c, r);
			return inv * (1.0f / Determinant());
		}
		public void Inverse(out Matrix4 result) { result = Inverse(); }
		public Matrix4 InverseAffine() { return Inverse(); }
		public Matrix4 InverseOrthonormal()
		{
			var m = Identity;
			m.ColumnX = new Vector4(M11, M21, M31, 0);
			m.ColumnY = new Vector4(M12, M22, M32, 0);
			m.ColumnZ = new Vector4(M13, M23, M33, 0);
			Vector4 t = m.Transform(new Vector4(M41, M42, M43, 0));
			m.ColumnW = new Vector4(-t.X, -t.Y, -t.Z, 1);
			return m;
		}
		public Matrix4 Orthonormalize()
		{
			Vector3 x = Norm(ColumnX.Xyz), z = Norm(x.Cross(ColumnY.Xyz)), y = z.Cross(x);
			var m = this;
			m.ColumnX = new Vector4(x, M14); m.ColumnY = new Vector4(y, M24); m.ColumnZ = new Vector4(z, M34);
			return m;
		}
		static Vector3 Norm(Vector3 v) { float l = (float)Math.Sqrt(v.Dot(v)); return new Vector3(v.X / l, v.Y / l, v.Z / l); }

		public float Determinant()
		{
			float d = 0;
			for (int c = 0; c < 4; c++) d += (c % 2 == 0 ? 1 : -1) * this[c, 0] * Minor(c, 0);
			return d;
		}
		float Minor(int skipC, int skipR)
		{
			var e = new float[9];
			int i = 0;
			for (int c = 0; c < 4; c++)
				for (int r = 0; r < 4; r++)
					if (c != skipC && r != skipR) e[i++] = this[c, r];
			return e[0] * (e[4] * e[8] - e[5] * e[7]) - e[3] * (e[1] * e[8] - e[2] * e[7]) + e[6] * (e[1] * e[5] - e[2] * e[4]);
		}
		public static Matrix4 operator *(Matrix4 a, float f)
		{
			return new Matrix4(a.ColumnX * f, a.ColumnY * f, a.ColumnZ * f, a.ColumnW * f);
		}

		public static Matrix4 Translation(float x, float y, float z) { var m = Identity; m.M41 = x; m.M42 = y; m.M43 = z; return m; }
		public static Matrix4 Translation(Vector3 v) { return Translation(v.X, v.Y, v.Z); }
		public static Matrix4 Scale(Vector3 v) { var m = Identity; m.M11 = v.X; m.M22 = v.Y; m.M33 = v.Z; return m; }
		public static Matrix4 RotationX(float a)
		{
			float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
			var m = Identity; m.M22 = c; m.M23 = s; m.M32 = -s; m.M33 = c; return m;
		}
		public static Matrix4 RotationY(float a)
		{
			float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
			var m = Identity; m.M11 = c; m.M13 = -s; m.M31 = s; m.M33 = c; return m;
		}
		public static Matrix4 RotationZ(float a)
		{
			float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
			var m = Identity; m.M11 = c; m.M12 = s; m.M21 = -s; m.M22 = c; return m;
		}

		public static Matrix4 Ortho(float left, float right, float bottom, float top, float near, float far)
		{
			var m = Identity;
			m.M11 = 2 / (right - left); m.M22 = 2 / (top - bottom); m.M33 = -2 / (far - near);
			m.M41 = -(right + left) / (right - left); m.M42 = -(top + bottom) / (top - bottom); m.M43 = -(far + near) / (far - near);
			return m;
		}
		public static void Frustum(float left, float right, float bottom, float top, float near, float far, out Matrix4 m)
		{
			m = new Matrix4();
			m.M11 = 2 * near / (right - left); m.M22 = 2 * near / (top - bottom);
			m.M31 = (right + left) / (right - left); m.M32 = (top + bottom) / (top - bottom); m.M33 = -(far + near) / (far - near); m.M34 = -1;
			m.M43 = -2 * far * near / (far - near);
		}
		public static Matrix4 LookAt(Vector3 eye, Vector3 center, Vector3 up)
		{
			Vector3 f = Norm(new Vector3(center.X - eye.X, center.Y - eye.Y, center.Z - eye.Z));
			Vector3 s = Norm(f.Cross(up)), u = s.Cross(f);
			return new Matrix4(s.X, u.X, -f.X, 0, s.Y, u.Y, -f.Y, 0, s.Z, u.Z, -f.Z, 0, -s.Dot(eye), -u.Dot(eye), f.Dot(eye), 1);
		}
	}

	public struct Rgba
	{
		public byte R, G, B, A;
		public Rgba(int r, int g, int b, int a) { R = (byte)r; G = (byte)g; B = (byte)b; A = (byte)a; }
		public static bool operator ==(Rgba a, Rgba b) { return a.R == b.R && a.G == b.G && a.B == b.B && a.A == b.A; }
		public static bool operator !=(Rgba a, Rgba b) { return !(a == b); }
		public override bool Equals(object o) { return o is Rgba && this == (Rgba)o; }
		public override int GetHashCode() { return R | G << 8 | B << 16 | A << 24; }
	}

	public struct Rectangle
	{
		public float X, Y, Width, Height;
		public Rectangle(float x, float y, float w, float h) { X = x; Y = y; Width = w; Height = h; }
	}

	public static class FMath
	{
		public const float PI = (float)Math.PI;
		public static float Sin(float x) { return (float)Math.Sin(x); }
		public static float Cos(float x) { return (float)Math.Cos(x); }
		public static float Tan(float x) { return (float)Math.Tan(x); }
		public static float Acos(float x) { return (float)Math.Acos(x); }
		public static float Atan(float x) { return (float)Math.Atan(x); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Sqrt(float x) { return (float)Math.Sqrt(x); }
		public static float Pow(float x, float y) { return (float)Math.Pow(x, y); }
		public static float Abs(float x) { return Math.Abs(x); }
		public static float Sign(float x) { return Math.Sign(x); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
	}
}
