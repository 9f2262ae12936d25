/*
 * Scalar and vector math built on geometry's helpers: planar lengths and normalization, colour
 * unpacking, angle extraction, wrapping and interpolation, distance and side tests, and matrices
 * built from directions or angles. There are also three curve evaluators that read keys as rows of
 * elmnum floats. Yaw is measured from +Z toward +X in GetVectorAngleY, RotVectorY and
 * GetCirclePositionXZ. GetVectorAngleX gives a negative pitch for upward Y. GetMatrixAngleZXY
 * reads both angles from a matrix's Z column. GapAngle is the shared wrapper the Gap* and
 * Interp*Angle methods use to take the short way around.
 */
using System;
using Sce.PlayStation.Core;
using SCC = Sce.PlayStation.Core.Graphics;

namespace Mellavia
{

	public abstract class mathmisc : geometry
	{
		// ベクトルの自乗長の計算
		public static float Length2(Vector4 v)
		{
			// Only XYZ count; W is ignored.
			return v.Xyz.Dot(v.Xyz);
		}

		// XZ平面でのベクトルの自乗長の計算
		public static float LengthXZ2(Vector4 v)
		{
			return v.X * v.X + v.Z * v.Z;
		}

		// YZ平面でのベクトルの自乗長の計算
		public static float LengthYZ2(Vector4 v)
		{
			return v.Y * v.Y + v.Z * v.Z;
		}

		// XY平面でのベクトルの自乗長の計算
		public static float LengthXY2(Vector4 v)
		{
			return v.X * v.X + v.Y * v.Y;
		}

		// ベクトルの長さの計算
		public static float Length(Vector4 v)
		{
			return (float)Math.Sqrt(Length2(v));
		}

		// XZ平面でのベクトルの長さの計算
		public static float LengthXZ(Vector4 v)
		{
			return (float)Math.Sqrt(LengthXZ2(v));
		}

		// YZ平面でのベクトルの長さの計算
		public static float LengthYZ(Vector4 v)
		{
			return (float)Math.Sqrt(LengthYZ2(v));
		}

		// XY平面でのベクトルの長さの計算
		public static float LengthXY(Vector4 v)
		{
			return (float)Math.Sqrt(LengthXY2(v));
		}

		// XZ平面でのベクトルの正規化
		public static Vector4 NormalizeXZ(Vector4 v)
		{
			float len = LengthXZ(v);
			// A zero length stays 0, so a vector with no XZ part yields the zero vector instead of
			// NaN; (3,7,4) gives length 5 and (0.6,0,0.8,0).
			if (len != 0) {
				len = 1.0f / len;
			}

			return new Vector4(v.X * len, 0.0f, v.Z * len, 0.0f);
		}

		// YZ平面でのベクトルの正規化
		public static Vector4 NormalizeYZ(Vector4 v)
		{
			float len = LengthYZ(v);
			if (len != 0) {
				len = 1.0f / len;
			}

			return new Vector4(0.0f, v.Y * len, v.Z * len, 0.0f);
		}

		// XY平面でのベクトルの正規化
		public static Vector4 NormalizeXY(Vector4 v)
		{
			float len = LengthXY(v);
			if (len != 0) {
				len = 1.0f / len;
			}

			return new Vector4(v.X * len, v.Y * len, 0.0f, 0.0f);
		}

		// XZ成分のみを取り出し
		public static Vector4 XZ(Vector4 v)
		{
			return new Vector4(v.X, 0.0f, v.Z, 0.0f);
		}

		// カラー32値→ベクトル
		public static Rgba ColorVector(uint val)
		{
			int r, g, b, a;

			// The cast comes first and the shift binds tighter than the mask, which drops any sign
			// bits the int shift spreads: 0x11223344 gives r 0x11, g 0x22, b 0x33, a 0x44.
			r = (int)val >> 24 & 0xff;
			g = (int)val >> 16 & 0xff;
			b = (int)val >> 8 & 0xff;
			a = (int)val & 0xff;

			return new Rgba(r, g, b, a);
		}

		// uint(0xAABBCCDD)-->Rgba32
		public static Rgba UintToRgba32(uint val)
		{
			int r, g, b, a;
			CPPCompatible.Union32 u = new CPPCompatible.Union32();

			u.u32 = val;
			r = u.u8[3];
			g = u.u8[2];
			b = u.u8[1];
			a = u.u8[0];

			return new Rgba(r, g, b, a);
		}

		// ベクトルのX軸角度計算
		public static float GetVectorAngleX(Vector4 vec)
		{
			float ang;
			// The horizontal length is never negative, so the pitch stays within -π/2..π/2;
			// (0,1,1) gives atan2(-1,1) = -π/4.
			ang = (float)Math.Atan2(-vec.Y, Math.Sqrt(vec.X * vec.X + vec.Z * vec.Z));

			return ang;
		}

		// ベクトルのX軸角度計算２
		public static float GetVectorAngleX2(Vector4 vec)
		{
			float ang;
			// Ignores X and uses Z alone as the second argument, so the angle exceeds π/2 in
			// magnitude whenever Z is negative.
			ang = (float)Math.Atan2(-vec.Y, vec.Z);

			return ang;
		}

		// ベクトルのY軸角度計算
		public static float GetVectorAngleY(Vector4 vec)
		{
			float ang;
			// (1,0,0) gives atan2(1,0) = π/2 and (0,0,1) gives 0.
			ang = (float)Math.Atan2(vec.X, vec.Z);

			return ang;
		}

		// 補間
		public static float InterpLimit(float a, float b, float r, float lim)
		{
			float interval;
			interval = (b - a) * r;

			// The step toward b is capped in size at lim: a 0, b 10, r 0.1, lim 2 gives a step of
			// 1, under the cap, so 1 is returned; larger steps become SGN(interval)·lim.
			return a + (ABS(interval) < lim ? interval : SGN(interval) * lim);
		}

		// Ｃ１級補間（ｓ＝０で線形補間と同等、ｓ＝２でＰＴＶと同等）
		public static float Clerp(float r, float s)
		{
			if (s >= 0.0f) {
				// For positive s the ends are fixed, with r 0 giving 0 and r 1 giving 1; s 1
				// returns r unchanged, and s 2 at r 0.5 gives 0.5/1.5 = 1/3, a slow start.
				return r / (s - s * r + r);
			} else {
				// A negative s mirrors the curve about its centre: s -2 at r 0.5 gives 1 - 1/3 =
				// 2/3, a fast start.
				s = -s;
				r = 1.0f - r;
				return 1.0f - r / (s - s * r + r);
			}
		}

		// 角度差０～ＰＩ計算（compacted angle difference between ang0 and ang1）
		public static float GapAngle(float ang0, float ang1)
		{
			// Adding PI to both inputs cancels in the difference. The result is ang0 - ang1, moved
			// by one PI_MUL_2 turn in whichever direction gives the smallest magnitude, so gaps
			// beyond a turn keep their extra turns.
			ang0 += PI;
			ang1 += PI;
			float ga1 = ang0 - ang1;
			float ga2 = ga1 + PI_MUL_2;
			float ga3 = ga1 - PI_MUL_2;

			float aga1;
			float aga2;
			float aga3;

			aga1 = ABS(ga1);
			aga2 = ABS(ga2);
			aga3 = ABS(ga3);

			// ang0 0.9π and ang1 -0.9π give ga1 1.8π and ga3 -0.2π, so -0.2π returns. Equal
			// magnitudes fall through, so a gap of exactly π gives ga1 π against ga3 -π, and -π
			// comes back.
			if ((aga1 < aga2) && (aga1 < aga3))
				return ga1;
			else if (aga2 < aga3)
				return ga2;
			else
				return ga3;
		}

		// ベクトルのX軸角度差の計算
		public static float GapVectorAngleX(Vector4 vec0, Vector4 vec1)
		{
			float ang;
			float ang0;
			float ang1;

			ang0 = GetVectorAngleX(vec0);
			ang1 = GetVectorAngleX(vec1);

			ang = GapAngle(ang0, ang1);

			return ang;
		}

		// ベクトルのX軸角度差の計算２
		public static float GapVectorAngleX2(Vector4 vec0, Vector4 vec1)
		{
			float ang;
			float ang0;
			float ang1;

			ang0 = GetVectorAngleX2(vec0);
			ang1 = GetVectorAngleX2(vec1);

			ang = GapAngle(ang0, ang1);

			return ang;
		}

		// ベクトルのY軸角度差の計算
		public static float GapVectorAngleY(Vector4 vec0, Vector4 vec1)
		{
			float ang;
			float ang0;
			float ang1;

			ang0 = GetVectorAngleY(vec0);
			ang1 = GetVectorAngleY(vec1);

			ang = GapAngle(ang0, ang1);

			return ang;
		}

		// ベクトルの角度差計算（radian）
		public static float GapVectorAngle(Vector4 vec0, Vector4 vec1)
		{
			float ang;
			float cosang;
			float len0;
			float len1;

			len0 = vec0.Length();
			len1 = vec1.Length();
			// A zero-length vector on either side returns 0 instead of dividing by zero.
			if ((len0 != 0.0f) && (len1 != 0.0f)) {
				cosang = Dot(vec0, vec1) / (len0 * len1);
				// Rounding can push the cosine slightly past ±1, where Acos is undefined, so those
				// cases return 0 and PI directly.
				if (cosang >= 1.0f) {
					return 0.0f;
				} else if (cosang <= -1.0f) {
					return PI;
				} else {
					ang = Sce.PlayStation.Core.FMath.Acos(cosang);
					// A NaN cosine gives a NaN angle, which fails the comparison, so it also
					// returns 0.
					return ang <= PI ? ang : 0.0f;
				}
			} else {
				return 0.0f;
			}
		}

		// ベクトルのXZ角度差計算（radian）
		public static float GapVectorAngleXZ(Vector4 vec0, Vector4 vec1)
		{
			float ang;
			float cosang;
			float len0;
			float len1;
			Vector4 xz0;
			Vector4 xz1;

			// Testing the squared XZ lengths first makes a vertical vector return 0 before any
			// division.
			if ((LengthXZ2(vec0) != 0.0f) && (LengthXZ2(vec1) != 0.0f)) {
				xz0 = XZ(vec0);
				xz1 = XZ(vec1);
				len0 = xz0.Length();
				len1 = xz1.Length();
				cosang = Dot(xz0, xz1) / (len0 * len1);
				if (cosang >= 1.0f) {
					return 0.0f;
				} else if (cosang <= -1.0f) {
					return PI;
				} else {
					ang = Sce.PlayStation.Core.FMath.Acos(cosang);
					return ang <= PI ? ang : 0.0f;
				}
			} else {
				return 0.0f;
			}
		}

		// 乱数計算－＝RANGE/2～＋＝RANGE/2
		public static float GetRandomAngle(float range)
		{
			// The offset comes from RANDFR between -range/2 and +range/2, so range π spans
			// -π/2..π/2 before RoundRad.
			return RoundRad(RANDFR(-range * 0.5f, range * 0.5f));
		}

		// 乱数計算－＝RANGE/2～＋＝RANGE/2ベース
		public static float GetRandomAngle(float range, float angbase)
		{
			return RoundRad(angbase + RANDFR(-range * 0.5f, range * 0.5f));
		}

		// 乱数計算ベース～＋＝RANGEベース
		public static float GetRandomAngleHalf(float range, float angbase)
		{
			// Unlike the centred overloads, the offset runs from 0 up to range above angbase.
			return RoundRad(angbase + RANDFR(0.0f, range));
		}

		// 延長角度計算（compacted angle between ang0 and ang1 with r be Rate）
		public static float InterpAngle(float ang0, float ang1, float r)
		{
			float ga;

			// The gap runs from ang0 to ang1 the short way: ang0 0.9π and ang1 -0.9π give a gap of
			// 0.2π, so r 0.5 yields π before RoundRad.
			ga = GapAngle(ang1, ang0);

			return RoundRad(ang0 + ga * r);
		}

		// ベクトルのX軸角度補間
		public static float InterpVectorAngleX(Vector4 vec0, Vector4 vec1, float r)
		{
			float ang;
			float ang0;
			float ang1;

			ang0 = GetVectorAngleX(vec0);
			ang1 = GetVectorAngleX(vec1);
			ang = InterpAngle(ang0, ang1, r);

			return ang;
		}

		// ベクトルのX軸角度補間２
		public static float InterpVectorAngleX2(Vector4 vec0, Vector4 vec1, float r)
		{
			float ang;
			float ang0;
			float ang1;

			ang0 = GetVectorAngleX2(vec0);
			ang1 = GetVectorAngleX2(vec1);
			ang = InterpAngle(ang0, ang1, r);

			return ang;
		}

		// ベクトルのY軸角度補間
		public static float InterpVectorAngleY(Vector4 vec0, Vector4 vec1, float r)
		{
			float ang;
			float ang0;
			float ang1;

			ang0 = GetVectorAngleY(vec0);
			ang1 = GetVectorAngleY(vec1);
			ang = InterpAngle(ang0, ang1, r);

			return ang;
		}

		// ベクトルと単位ベクトルとの距離計算（vec の先端と vecunitの延長線上の最短距離）
		public static float GetVectorCrossDistance(Vector4 vec, Vector4 vecunit)
		{
			float dist;

			// |vec × vecunit| equals the distance from vec's tip to the line through the origin
			// along vecunit only when vecunit has length 1.
			dist = Cross(vec, vecunit).Length();

			return dist;
		}

		// ベクトルと単位面法線ベクトルとの距離計算（vec の先端と planeunitの延長面との距離、法線は面との距離なので厳密には点と平面の最短距離）
		public static float GetPlaneCrossDistance(Vector4 vec, Vector4 planeunit)
		{
			float dist;

			// Equals |vec·planeunit|, the distance from vec's tip to the plane through the origin,
			// when planeunit has length 1.
			dist = (Dot(vec, planeunit) * planeunit).Length();

			return dist;
		}

		// pos0→pos1 の直線に対して pos がどちら側にあるかの判定（XZ平面）
		public static float CheckVectorSide(Vector4 pos0, Vector4 pos1, Vector4 pos)
		{
			// Only XZ matter, and the result lies in -1..1 with its sign telling the side. It is 0
			// when pos lies on the line, and also when pos equals pos0, because NormalizeXZ then
			// returns the zero vector.
			var cross = Cross(new Vector4(0.0f, 1.0f, 0.0f, 0.0f), NormalizeXZ(pos1 - pos0));
			return Dot(cross, NormalizeXZ(pos - pos0));
		}

		// ベクトルと単位ベクトルに垂直なベクトルの取得
		public static Vector4 GetVerticalVector(Vector4 vec, Vector4 vecunit)
		{
			Vector4 vv;
			float len;

			vv = Cross(vecunit, new Vector4(0f, 1f, 0f, 0f));

			// The perpendicular is flipped, if needed, to point to vec's side, then scaled by
			// vec's distance from the vecunit line.
			if (Dot(vv, vec) < 0) {
				vv = -vv;
			}
			len = Length(Cross(vec, vecunit));

			return vv * len;
		}

		// Ｘ軸回転
		public static Vector4 RotVectorX(Vector4 vec, float angle)
		{
			return new Vector4() {
				X = vec.X,
				Y = vec.Y * FMath.Cos(angle) - vec.Z * FMath.Sin(angle),
				Z = vec.Y * FMath.Sin(angle) + vec.Z * FMath.Cos(angle),
				W = vec.W
			};
		}

		// Ｙ軸回転
		public static Vector4 RotVectorY(Vector4 vec, float angle)
		{
			// W and the axis component are kept; (0,0,1) rotated by π/2 gives (1,0,0), which
			// GetVectorAngleY reports as π/2.
			return new Vector4() {
				X = vec.X * FMath.Cos(angle) + vec.Z * FMath.Sin(angle),
				Y = vec.Y,
				Z = -vec.X * FMath.Sin(angle) + vec.Z * FMath.Cos(angle),
				W = vec.W
			};
		}

		// Ｚ軸回転
		public static Vector4 RotVectorZ(Vector4 vec, float angle)
		{
			return new Vector4() {
				X = vec.X * FMath.Cos(angle) - vec.Y * FMath.Sin(angle),
				Y = vec.X * FMath.Sin(angle) + vec.Y * FMath.Cos(angle),
				Z = vec.Z,
				W = vec.W
			};
		}

		// 指定距離吹き出す座標と視野角（posbase＝元座標、postgt＝プレイヤー座標、distgt＝指定距離、fovdegbase=初期値）
		public static void GetScreenDistance(out Vector4 pos, out float fovdeg, Vector4 postgt, Vector4 posbase, float dsttgt, float fovdegbase)
		{
			Vector4 posd;
			float lenXZ;
			float len;
			float angtgt;

			// Moves the base toward the target along posd until the horizontal gap is dsttgt, and
			// widens the view so the width seen at the target stays the same.
			posd = postgt - posbase;
			lenXZ = LengthXZ(posd);
			// len is the half-width visible at the original distance. With lenXZ 20, fovdegbase 60
			// and dsttgt 10: len = 20·tan30° ≈ 11.55, angtgt ≈ 49.1°, fovdeg ≈ 98.2, and pos lands
			// halfway along posd.
			len = lenXZ * FMath.Tan(fovdegbase * 0.5f * DEGTORAD);
			angtgt = FMath.Atan(len / dsttgt);
			// All of posd is scaled, Y included; a lenXZ of 0 divides by zero.
			pos = posbase + posd * ((lenXZ - dsttgt) / lenXZ);
			fovdeg = angtgt * 2.0f * RADTODEG;
		}

		// 水平行列の生成（Ｚ軸が空間を含む任意の軸を向いていても、Ｘ軸とＹ軸がＸＺ平面内にあり、Ｙ軸が上向きの水平行列を生成）
		public static Matrix4 MatrixHorizontal(Matrix4 mat)
		{
			Matrix4 m;			// destination matrix

			m = new Matrix4();

			// 初期化
			m.ColumnZ = NormalizeXZ(mat.ColumnZ);
			// Using Z flattened onto XZ with the up vector makes the rebuilt X horizontal, and Y then
			// follows from Z and X.
			m.ColumnX = geometry.Normalize(Cross(new Vector4(0.0f, 1.0f, 0.0f, 0.0f), m.ColumnZ));
			// Z and X are unit length and perpendicular, so Z × X needs no normalizing; W keeps
			// the source translation.
			m.ColumnY = Cross(m.ColumnZ, m.ColumnX);
			m.ColumnW = mat.ColumnW;

			return m;
		}

		// 行列の回転取得（Ｚ－＞Ｘ－＞Ｙの順に回転したときの回転角度）
		public static Vector4 GetMatrixAngleZXY(Matrix4 mat)
		{
			Vector4 ang;
			float ipr;		// inner product

			ang = new Vector4();

			// Only a product of exactly ±1 takes the fallback. That fallback sets X to PI_DIV_2
			// times the negated ColumnZ.Y and zeroes Y and Z.
			ipr = mat.ColumnY.Z * mat.ColumnZ.Y;
			if ((ipr != 1.0f) && (ipr != -1.0f))
			{
				// Pitch and yaw use the same formulas as GetVectorAngleX and GetVectorAngleY
				// applied to the Z column; roll comes from the Y parts of the X and Y columns.
				ang.X = FMath.Atan2(-mat.ColumnZ.Y, FMath.Sqrt(mat.ColumnZ.X * mat.ColumnZ.X + mat.ColumnZ.Z * mat.ColumnZ.Z) );
				ang.Y = FMath.Atan2(mat.ColumnZ.X, mat.ColumnZ.Z);
				ang.Z = FMath.Atan2(mat.ColumnX.Y, mat.ColumnY.Y);
			}
			else
			{
				ang.X = PI_DIV_2 * -mat.ColumnZ.Y;
				ang.Y = 0.0f;
				ang.Z = 0.0f;
			}

			return ang;
		}

		// 半径と角度で示される円周上の位置ベクトルをＸＺ平面上に取得
		public static Vector4 GetCirclePositionXZ(float rad, float ang)
		{
			// W keeps its default 0; ang 0 lands on +Z and ang π/2 on +X.
			return new Vector4() {
				X = FMath.Sin(ang) * rad,
				Y = 0.0f,
				Z = FMath.Cos(ang) * rad
			};
		}

		// ベクトルから回転行列を生成
		public static Matrix4 MatrixFromVector(Vector4 vec)
		{
			Matrix4 mat;
			Vector4 bt;
			Vector4 tn;

			mat = new Matrix4();

			Vector4 nv = geometry.Normalize(vec);
			// Away from vertical, X = up × Z and Y = Z × X give a frame whose Z is the input
			// direction, with zero translation. Near ±Y the up cross product collapses, so a
			// quarter-turn about X is used instead, its sign taken from nv.Y.
			if (FMath.Abs(nv.Y) < 0.999999f) {
				tn = Cross(new Vector4(0.0f, 1.0f, 0.0f, 0.0f), nv);
				bt = Cross(nv, tn);
				tn = geometry.Normalize(tn);
				bt = geometry.Normalize(bt);
				mat.ColumnX = tn;
				mat.ColumnY = bt;
				mat.ColumnZ = nv;
				mat.ColumnW = new Vector4(0.0f, 0.0f, 0.0f, 1.0f);
			} else {
				geometry.RotMatrixX(out mat, Matrix4.Identity, nv.Y < 0.0f ? PI_DIV_2 : -PI_DIV_2);
			}

			return mat;
		}

		// 回転行列の取得（Z->X->Yの順）
		public static Matrix4 RotMatrixZXY(Vector4 ang)
		{
			Matrix4 rotmat;

			// Each step multiplies the next rotation onto the left of the previous result, giving
			// Ry·Rx·Rz; rotmat is passed by value, so it can serve as both input and output.
			RotMatrixZ(out rotmat, Matrix4.Identity, ang.Z);
			RotMatrixX(out rotmat, rotmat, ang.X);
			RotMatrixY(out rotmat, rotmat, ang.Y);

			return rotmat;
		}

		// ベジェ補間のパス生成
		// t＝時刻、elmnum＝要素数（例：位置ベクトルならば３）、pkeydata＝elmnum×４次元配列
		public static void GetBezeirData(float[] poutbuf, float t, int elmnum, float[] pkeydata)
		{
			Log(LOGLEVEL_VERY_FREQUENT, "mathmisc.GetBezeirData", new object[] { poutbuf, t, elmnum, pkeydata});
			float it;
			float brns0;
			float brns1;
			float brns2;
			float brns3;
			// The four control rows start at offsets 0, elmnum, 2·elmnum and 3·elmnum, so pkeydata
			// needs 4·elmnum values and poutbuf needs elmnum.
			var pk0 = new CPPCompatible.ArrayPointer<float>(0, pkeydata);
			var pk1 = new CPPCompatible.ArrayPointer<float>(elmnum, pkeydata);
			var pk2 = new CPPCompatible.ArrayPointer<float>(elmnum * 2, pkeydata);
			var pk3 = new CPPCompatible.ArrayPointer<float>(elmnum * 3, pkeydata);

			it = 1.0f - t;
			// Cubic Bernstein weights sum to 1: t 0.5 gives 0.125, 0.375, 0.375, 0.125, while t 0
			// returns the first row and t 1 the last.
			brns0 = it * it * it;
			brns1 = t * it * it * 3;
			brns2 = t * t * it * 3;
			brns3 = t * t * t;

			for (int i = 0; i < elmnum; ++i) {
				poutbuf[i] = pk0[i].Entity * brns0 + pk1[i].Entity * brns1 + pk2[i].Entity * brns2 + pk3[i].Entity * brns3;
			}
		}

		/// <summary>
		/// Scratch for GetSplineFrameData3N, which writes every entry it later reads on each call,
		/// so one instance can be reused; w and c are flattened as [key·elmnum + element].
		/// </summary>
		public class SplinePara
		{
			public float[] l;	// [keynum]
			public float[] u;	// [keynum]
			public float[] w;	// [keynum][elmnum]
			public float[] c;	// [keynum][elmnum]

			public SplinePara(int keynum, int elmnum)
			{
				l = new float[keynum];
				u = new float[keynum];
				w = new float[keynum * elmnum];
				c = new float[keynum * elmnum];
			}
		}

		// fast spline
		public static void GetSplineFrameData3N(float[] poutbuf, float frame, int keynum, int elmnum, float[] pkeydata, SplinePara pp)
		{
			float fraq;

			// Natural cubic spline with keys one frame apart. The interior second derivatives
			// solve a 1-4-1 tridiagonal system, factored here into diagonal u and multipliers l;
			// row i stands for key i+1.
			pp.u[0] = 4f;

			int i = 1;
			for (; i < keynum - 2; ++i) {
				pp.l[i] = 1f / pp.u[i - 1];
				pp.u[i] = 4f - pp.l[i];
			}

			int j = 0;
			for (; j < elmnum; ++j) {
				i = 0;
				for (; i < keynum - 2; ++i) {
					// The right-hand side is 6 times the second difference of three neighbouring
					// keys.
					pp.w[elmnum * i + j] = 6f * (pkeydata[elmnum * (i + 2) + j] - 2f * pkeydata[elmnum * (i + 1) + j] + pkeydata[elmnum * i + j]);
				}

				i = 1;
				for (; i < keynum - 2; ++i) {
					pp.w[elmnum * i + j] = pp.w[elmnum * i + j] - pp.l[i] * pp.w[elmnum * (i - 1) + j];
				}

				// End second derivatives are 0, and back substitution fills c for keys
				// 1..keynum-2; with keynum 2 every loop is empty and the curve is linear.
				pp.c[elmnum * (keynum - 1) + j] = 0f;

				i = keynum - 3;
				for (; !(i < 0); --i)
				{
					pp.c[elmnum * (i + 1) + j] = (pp.w[elmnum * i + j] - pp.c[elmnum * (i + 2) + j]) / pp.u[i];
				}

				pp.c[j] = 0f;
			}

			// After the increment below, the segment spans keys fl-1 and fl, so frame must satisfy
			// 0 ≤ frame < keynum-1; a fraq of 0 returns the key itself.
			int fl = (int)frame;
			fraq = frame - fl;
			float fraq1 = 1f - fraq;

			fl++;
			i = 0;
			for (; i < elmnum; ++i) {
				// With keys 0, 1, 0, w0 is -12 and c1 is -3, so frame 0.5 yields -3·0.125/6 + (1 +
				// 0.5)·0.5 = 0.6875.
				poutbuf[i] = (pp.c[elmnum * (fl - 1) + i] * fraq1 * fraq1 * fraq1 + pp.c[elmnum * fl + i] * fraq * fraq * fraq) / 6f + (pkeydata[elmnum * (fl - 1) + i] - pp.c[elmnum * (fl - 1) + i] / 6f) * fraq1 + (pkeydata[elmnum * fl + i] - pp.c[elmnum * fl + i] / 6f) * fraq;
			}
		}

		// hermite spline
		public interface IFloatArray
		{
			/// <summary>
			/// Receives the elmnum results of GetSplineFrameData; any type with a float indexer
			/// works.
			/// </summary>
			float this[int i] { get; set; }
		}

		public static void GetSplineFrameData(IFloatArray poutbuf, float frame, int keynum, int elmnum, float[] pkeydata)
		{
			int i;
			int fl = (int)frame;
			float fraq = frame - fl;
			float fraq1 = 1f - fraq;
			float frsqo = fraq * fraq;
			float frcub = frsqo * fraq;

			float coef0;
			float coef1;
			float coef2;
			float coef3;

			// fl above 1 uses uniform cubic B-spline weights, (1-t)³/6, t³/2 - t² + 2/3 and so on,
			// which sum to 1/6 + 2/3 + 1/6 at t 0. fl 0 and 1 use their own weights for the
			// opening segments. A frame at or below -1 gives a negative fl and throws.
			if (fl > 1)
			{
				coef0 = fraq1 * fraq1 * fraq1 * 0.1666666f;
				coef1 = frcub * 0.5f - frsqo + 0.6666667f;
				coef2 = (-frcub + frsqo + fraq + 0.33333334f) * 0.5f;
				coef3 = frcub * 0.1666666f;
			}
			else if (fl == 0)
			{
				// At fraq 0 only coef0 is nonzero, so the curve starts exactly on the pk0 row.
				coef0 = fraq1 * fraq1 * fraq1;
				coef1 = 21 * frcub / 12f - 9 * frsqo / 2f + 3 * fraq;
				coef2 = -11 * frcub / 12f + 3 * frsqo / 2f;
				coef3 = frcub * 0.1666666f;
			}
			else if (fl == 1)
			{
				// At fraq 0 these sum to 0.25 + 7/12 + 1/6 = 1, matching the other branches.
				coef0 = fraq1 * fraq1 * fraq1 * 0.25f;
				coef1 = 7 * frcub / 12f - 5 * frsqo / 4f + fraq / 4f + 7f / 12f;
				coef2 = -frcub / 2f + frsqo / 2f + fraq / 2f + 0.1666666f;
				coef3 = frcub * 0.1666666f;
			}
			else throw new InvalidOperationException();

			// The four-key window starts one key before fl: frame 2.5 reads keys 1 to 4. The first
			// index passes through CLAMPMIN with 0 and the last two through CLAMPMAX with
			// keynum-1.
			fl--;
			var pk0 = new CPPCompatible.ArrayPointer<float>(elmnum * CLAMPMIN(fl, 0), pkeydata);
			var pk1 = new CPPCompatible.ArrayPointer<float>(elmnum * (fl + 1), pkeydata);
			var pk2 = new CPPCompatible.ArrayPointer<float>(elmnum * CLAMPMAX(fl + 2, keynum - 1), pkeydata);
			var pk3 = new CPPCompatible.ArrayPointer<float>(elmnum * CLAMPMAX(fl + 3, keynum - 1), pkeydata);

			for (i = 0; i < elmnum; ++i)
			{
				poutbuf[i] = pk0[i].Entity * coef0 + pk1[i].Entity * coef1 + pk2[i].Entity * coef2 + pk3[i].Entity * coef3;
			}
		}
	}
}
