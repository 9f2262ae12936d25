/*
 * Places a Model in the world. It keeps a transform matrix and a scale, and before each draw or
 * update it folds them into the model's world matrix. The object owns its Model: LoadModel and
 * SetModel dispose any current model through DeleteModel before creating the new one, and both
 * Dispose and the finalizer go through DeleteModel. Subclasses override Model, SetModel,
 * LoadModel, DeleteModel and Draw, so these virtual calls reach subclass logic.
 */
namespace Mellavia
{
    using System;
    using static CPPCompatibleWithSTL;
    using Sce.PlayStation.Core;
    using Sce.PlayStation.Core.Graphics;
    using HLModel = Sce.PlayStation.HighLevel.Model;
    using LLGraphics = Sce.PlayStation.Core.Graphics;
    using Sce.PlayStation.HighLevel.UI;

    public class ModelObject : IDisposable
    {
        public ModelObject()
        {
            Init();
        }

        public ModelObject(string i3rName, string texDir)
        {
            Init();
            LoadModel(i3rName, texDir);
        }

        /// <summary>
        /// Wraps a new Model built from pModel. Disposing this object disposes that new Model, not
        /// the caller's pModel.
        /// </summary>
        public ModelObject(Model pModel)
        {
            Init();

            m_pModel = new Model(pModel);
        }

	    /// <summary>
	    /// DeleteModel is virtual, so subclass overrides also run from the finalizer.
	    /// </summary>
	    ~ModelObject()
        {
            DeleteModel();
        }

        public virtual void Dispose()
        {
	        DeleteModel();
        }

        /// <summary>
        /// Logs when a model is already present, then disposes it before taking the new one.
        /// </summary>
        public virtual void SetModel(Model pModel)
        {
            if (m_pModel != null)
                libdef.Log(3, "Error!");

            DeleteModel();
            m_pModel = new Model(pModel);
        }

        /// <summary>
        /// m_pModel is replaced even when loading gives no BasicModel; in that case the method
        /// returns false.
        /// </summary>
        public virtual bool LoadModel(string i3rName, string texDir = null)
        {
            DeleteModel();
            m_pModel = new Model(i3rName, texDir);

            SetModelWorld();
            m_pModel.Update();

            return (m_pModel.BasicModel != null);
        }

        public virtual void DeleteModel()
        {
            if (m_pModel != null) {
                m_pModel.Dispose();
            }

            m_pModel = null;
        }

        /// <summary>
        /// The world matrix is rebuilt on every draw, so SetMatrix, SetPosition and SetScale take
        /// effect at the next Draw without further calls.
        /// </summary>
        public virtual void Draw(Scene pScene = null)
        {
            if (Model == null)
                return;

            if (pScene == null)
                pScene = Display.g_Scene;

            SetModelWorld();
            this.Model.Draw(pScene);
        }

        /// <summary>
        /// Unlike Draw, there is no null check here, so a model must be loaded.
        /// </summary>
        public void Update()
        {
            SetModelWorld();
            this.Model.Update();
        }

        public float GetShapeAnimFrame()
        {
            return animFrame;
        }

        public void SetShapeAnimFrame(float frame)
        {
            animFrame = frame;
        }

        public float GetAlpha()
        {
            return alpha;
        }

        public void SetAlpha(float _alpha)
        {
            alpha = _alpha;
        }

        public void SetMatrix(Matrix4 _matrix)
        {
            matrix = _matrix;
        }

        /// <summary>
        /// Changes only the translation column; rotation and scale in the matrix are kept.
        /// </summary>
        public void SetPosition(Vector4 position)
        {
            matrix.ColumnW = position;
        }

        /// <summary>
        /// GetScale returns scale, while SetModelWorld and CollisionCapsule use the derived
        /// modelScale.
        /// </summary>
        public void SetScale(float __scale)
        {
            scale = __scale;
            modelScale = scale * libdef.Meter(0.01f);
        }

        public Matrix4 GetMatrix()
        {
            return matrix;
        }

        public Vector4 GetPosition()
        {
            return matrix.ColumnW;
        }

        public float GetScale()
        {
            return scale;
        }

        public float GetModelScale()
        {
            return modelScale;
        }

        /// <summary>
        /// The scalar multiply scales every element, translation included. Copying ColumnW back
        /// keeps the position unscaled: with modelScale 2, position (5,0,0,1) would otherwise
        /// become (10,0,0,2). m_pModel must be non-null.
        /// </summary>
        private void SetModelWorld()
	    {
            Matrix4 mat;
            Matrix4.Multiply(ref matrix, modelScale, out mat);

            mat.ColumnW = matrix.ColumnW;

            m_pModel.SetWorldMatrix(ref mat);
	    }

        /// <summary>
        /// Returns the bone's WorldMatrix. A missing model, a negative index or a null bone gives
        /// the identity. An index past the bone array throws from the array access.
        /// </summary>
        public Matrix4 GetNodeLocalWorld(int nodeIndex)
        {
            libdef.assert(Model != null);
            if (Model != null && nodeIndex >= 0) {
                HLModel.BasicBone bone = Model.GetNode(nodeIndex);
                if (bone != null)
                    return bone.WorldMatrix;
            }
            return Matrix4.Identity;
        }

        /// <summary>
        /// Resolves the name to an index and reuses the index overload, so a negative lookup result
        /// yields the identity.
        /// </summary>
        public Matrix4 GetNodeLocalWorld(string nodeName)
        {
            libdef.assert(Model != null);
            if (Model != null) {
                return GetNodeLocalWorld(Model.GetNodeIndexByName(nodeName));
            }
            return Matrix4.Identity;
        }

        public virtual Matrix4[] GetNodeLocalModel()
        {
            return null;
        }

        public virtual bool GetBoneScale(out Vector4 boneScale, int nodeIndex)
        {
            boneScale = new Vector4();
            return false;
        }

        public virtual Model Model
        {
            get {
                return m_pModel;
            }
        }

        public void GetBoundary(out Boundary boundary)
        {
            boundary = null;
        }

        public Vector4 GetCenter()
        {
            return new Vector4();
        }

        public float GetRadius()
        {
            return 0.0f;
        }

        /// <summary>
        /// Moves the capsule into model space: it subtracts the object position, stores the radius
        /// in pos.W, then divides pos and dir by modelScale. For example, with modelScale 0.5 an
        /// offset of (2,0,0) becomes (4,0,0) and the radius doubles. A modelScale of 0 makes
        /// inv_scale infinite. The method sets result to null and returns false.
        /// </summary>
        public bool CollisionCapsule(out CollisionResult result, GeomPrim capsule, int exceptAttr = 0, vector<CollisionResult.TriInfo> exceptTri = null, Triangle pHitTriangle = null, bool bCheckAll = true)
        {
            Matrix4 rotate = GetMatrix();
            GeomPrim c = capsule;
            c.pos -= rotate.ColumnW;
            c.pos.W = capsule.GetRadius();

            float inv_scale;

            rotate.ColumnW = Matrix4.Identity.ColumnW;
            inv_scale = 1.0f / modelScale;

            c.pos *= inv_scale;
            c.dir *= inv_scale;

            result = null;
            return false;
        }

        /// <summary>
        /// Passes bCheckAll as false, unlike the default of the full overload.
        /// </summary>
        public bool CollisionCapsule(GeomPrim capsule)
        {
            libdef.Log(5, "ModelObject.CollisionCapsule", capsule);
            CollisionResult result;
            return CollisionCapsule(out result, capsule, 0, null, null, false);
        }

        public void SetColor(float r, float g, float b)
        {
        }

        public void SetFogParam(float nearZ, float farZ, float nearValue, float farValue)
        {
            libdef.Log(3, "ModelObject.SetFogParam", nearZ, farZ, nearValue, farValue);
        }

        /// <summary>
        /// Resets through the setters, so modelScale is derived from the scale of 1 rather than
        /// left at zero.
        /// </summary>
        protected void Init()
        {
            m_pModel = null;
            SetMatrix(Matrix4.Identity);
            SetScale(1.0f);
            animFrame = 0.0f;
            alpha = 1.0f;
            SetColor(-1.0f, 0.0f, 0.0f);
        }

        protected virtual Matrix4[] GetNodeLocalModelForDraw()
        {
            libdef.Log(5, "ModelObject.GetNodeLocalModelForDraw");
            return null;
        }

        /// <summary>
        /// Being private, it stops outside code from building a ModelObject from another
        /// ModelObject.
        /// </summary>
        private ModelObject(ModelObject m)
        {
        }

        /// <summary>
        /// Column W holds the position read and written by GetPosition and SetPosition.
        /// </summary>
        protected Matrix4 matrix;
        protected Vector4 shapeAnimFrame;
        protected float animFrame;
        protected float scale;
        protected float modelScale;
        protected Model m_pModel;
        protected float alpha;
    };
}
