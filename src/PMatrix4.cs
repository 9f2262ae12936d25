/*
 * Wraps a platform Matrix4 in a reference type that converts implicitly back to the platform
 * matrix. Every member forwards to the public mMatrix field. Transpose, the inverses and
 * Orthonormalize each return a fresh PMatrix4 and leave this instance unchanged. The column and
 * element setters write straight into mMatrix.
 */
namespace Mellavia
{
	public class PMatrix4 {
		
		/// <summary>
		/// Leaves mMatrix at its default value. The derive methods below call this constructor with
		/// an object initializer that sets mMatrix.
		/// </summary>
		public PMatrix4() {
		}
		
		public PMatrix4(
			float m11, float m12, float m13, float m14,
			float m21, float m22, float m23, float m24,
			float m31, float m32, float m33, float m34,
			float m41, float m42, float m43, float m44
		) {
			mMatrix = new Sce.PlayStation.Core.Matrix4(
				m11, m12, m13, m14, m21, m22, m23, m24,
				m31, m32, m33, m34, m41, m42, m43, m44
			);
		}
		
		public PMatrix4(
			Sce.PlayStation.Core.Vector4 x, Sce.PlayStation.Core.Vector4 y,
			Sce.PlayStation.Core.Vector4 z, Sce.PlayStation.Core.Vector4 w
		) {
			mMatrix = new Sce.PlayStation.Core.Matrix4(
				x, y, z, w
			);
		}
		
		public PMatrix4(
			Sce.PlayStation.Core.Vector3 x, Sce.PlayStation.Core.Vector3 y,
			Sce.PlayStation.Core.Vector3 z, Sce.PlayStation.Core.Vector3 w
		) {
			mMatrix = new Sce.PlayStation.Core.Matrix4(
				x, y, z, w
			);
		}
		
		public PMatrix4(
			Sce.PlayStation.Core.Matrix4 inMatrix
		) {
			this.mMatrix = inMatrix;
		}
		
		/// <summary>
		/// Takes the other wrapper's mMatrix field, so the result is a separate object; a null
		/// inMatrix throws NullReferenceException.
		/// </summary>
		public PMatrix4(
			PMatrix4 inMatrix
		) {
			this.mMatrix = inMatrix.mMatrix;
		}
		
		/// <summary>
		/// Lets a PMatrix4 be passed wherever the platform matrix is expected; converting a null
		/// reference throws NullReferenceException.
		/// </summary>
		public static implicit operator Sce.PlayStation.Core.Matrix4(PMatrix4 mtx) {
			return mtx.mMatrix;
		}
		
		/// <summary>
		/// Public so that callers and the object initializers in this class can set it directly;
		/// every other member goes through it.
		/// </summary>
		public Sce.PlayStation.Core.Matrix4 mMatrix;
		
		public float Determinant() {
			return mMatrix.Determinant();
		}
		
		/// <summary>
		/// Like the other derive methods below, wraps the library result in a new instance and does
		/// not change this one.
		/// </summary>
		public PMatrix4 Transpose() {
			return new PMatrix4{mMatrix = mMatrix.Transpose()};
		}
		
		public PMatrix4 Inverse() {
			return new PMatrix4{mMatrix = mMatrix.Inverse()};
		}
		
		public PMatrix4 InverseAffine() {
			return new PMatrix4{mMatrix = mMatrix.InverseAffine()};
		}
		
		public PMatrix4 InverseOrthonormal() {
			return new PMatrix4{mMatrix = mMatrix.InverseOrthonormal()};
		}
		
		public PMatrix4 Orthonormalize() {
			return new PMatrix4{mMatrix = mMatrix.Orthonormalize()};
		}
		
		/// <summary>
		/// The transform overloads forward unchanged, so their point, vector and projection rules
		/// are exactly those of the platform matrix.
		/// </summary>
		public Sce.PlayStation.Core.Vector4 Transform(Sce.PlayStation.Core.Vector4 v) {
			return mMatrix.Transform(v);
		}
		
		public Sce.PlayStation.Core.Vector3 TransformPoint(Sce.PlayStation.Core.Vector3 v) {
			return mMatrix.TransformPoint(v);
		}
		
		public Sce.PlayStation.Core.Vector2 TransformPoint(Sce.PlayStation.Core.Vector2 v) {
			return mMatrix.TransformPoint(v);
		}
		
		public Sce.PlayStation.Core.Vector3 TransformVector(Sce.PlayStation.Core.Vector3 v) {
			return mMatrix.TransformVector(v);
		}
		
		public Sce.PlayStation.Core.Vector2 TransformVector(Sce.PlayStation.Core.Vector2 v) {
			return mMatrix.TransformVector(v);
		}
		
		public Sce.PlayStation.Core.Vector4 TransformProjection(Sce.PlayStation.Core.Vector4 v) {
			return mMatrix.TransformProjection(v);
		}
		
		/// <summary>
		/// Column and element setters modify mMatrix in place, so every reference to this instance
		/// sees the change.
		/// </summary>
		public Sce.PlayStation.Core.Vector4 ColumnX {
			get { return mMatrix.ColumnX; }
			set { mMatrix.ColumnX = value; }
		}
		
		public Sce.PlayStation.Core.Vector4 ColumnY {
			get { return mMatrix.ColumnY; }
			set { mMatrix.ColumnY = value; }
		}
		
		public Sce.PlayStation.Core.Vector4 ColumnZ {
			get { return mMatrix.ColumnZ; }
			set { mMatrix.ColumnZ = value; }
		}
		
		public Sce.PlayStation.Core.Vector4 ColumnW {
			get { return mMatrix.ColumnW; }
			set { mMatrix.ColumnW = value; }
		}
		
		/// <summary>
		/// Builds a new instance on each read, so changing the result never alters what later reads
		/// return.
		/// </summary>
		public static PMatrix4 Identity {
			get {
				return new PMatrix4(Sce.PlayStation.Core.Matrix4.Identity);
			}
		}
		
		public float M11 {
			get { return mMatrix.M11; }
			set { mMatrix.M11 = value; }
		}
		
		public float M12 {
			get { return mMatrix.M12; }
			set { mMatrix.M12 = value; }
		}
		
		public float M13 {
			get { return mMatrix.M13; }
			set { mMatrix.M13 = value; }
		}
		
		public float M14 {
			get { return mMatrix.M14; }
			set { mMatrix.M14 = value; }
		}
		
		public float M21 {
			get { return mMatrix.M21; }
			set { mMatrix.M21 = value; }
		}
		
		public float M22 {
			get { return mMatrix.M22; }
			set { mMatrix.M22 = value; }
		}
		
		public float M23 {
			get { return mMatrix.M23; }
			set { mMatrix.M23 = value; }
		}
		
		public float M24 {
			get { return mMatrix.M24; }
			set { mMatrix.M24 = value; }
		}
		
		public float M31 {
			get { return mMatrix.M31; }
			set { mMatrix.M31 = value; }
		}
		
		public float M32 {
			get { return mMatrix.M32; }
			set { mMatrix.M32 = value; }
		}
		
		public float M33 {
			get { return mMatrix.M33; }
			set { mMatrix.M33 = value; }
		}
		
		public float M34 {
			get { return mMatrix.M34; }
			set { mMatrix.M34 = value; }
		}
		
		public float M41 {
			get { return mMatrix.M41; }
			set { mMatrix.M41 = value; }
		}
		
		public float M42 {
			get { return mMatrix.M42; }
			set { mMatrix.M42 = value; }
		}
		
		public float M43 {
			get { return mMatrix.M43; }
			set { mMatrix.M43 = value; }
		}
		
		public float M44 {
			get { return mMatrix.M44; }
			set { mMatrix.M44 = value; }
		}
	}
}
