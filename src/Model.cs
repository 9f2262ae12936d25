/*
 * Wraps a library BasicModel, loaded from a file or built from another Model. After loading,
 * PostInit sorts each material into an opaque or transparent pass and stores the union of those
 * passes in Pass. Motion calls index into the model's Motions array, bone calls go through Bones,
 * and Draw hands this object to Display.DrawModel. Most members that touch the wrapped model
 * return early or return defaults when it is null. Bone accessors other than GetNumNode need a
 * loaded model.
 */
namespace Mellavia
{
    using System;
    using System.Collections.Generic;
    using Sce.PlayStation.Core;
    using Sce.PlayStation.Core.Graphics;
    using Sce.PlayStation.HighLevel.Model;
    using Sce.PlayStation.HighLevel.UI;

    public class Model : IDisposable
    {
        /// <summary>
        /// Single-bit flags, so values can be ORed. PostInit gives each material exactly one of
        /// them.
        /// </summary>
        [Flags]
        public enum PassType
        {
            Opaque = (1 << 0),
            Transparent = (1 << 1),
        };
        public const int BASS_OPAQUE = 0;   // bit index of PassType.Opaque
        public const int BASS_TRANS = 1;    // bit index of PassType.Transparent

        /// <summary>
        /// Starts with every bit set. PostInit replaces it with the OR of the material masks: one
        /// opaque and one blended material give 1 | 2 = 3, and a model with no materials gets 0.
        /// </summary>
        public uint Pass = 0xffffffff;
        public Sce.PlayStation.Core.Graphics.CullFaceDirection CullFace = Sce.PlayStation.Core.Graphics.CullFaceDirection.Ccw;
        public int TransparentKey;

        public Model()
        {
            Init(null);
        }

        /// <summary>
        /// Init(null) sets the defaults first, so Load only has to supply the model and its pass
        /// data.
        /// </summary>
        public Model(string i3rName, string texDir = null)
        {
            Init(null);

            Load(i3rName, texDir);
        }

        /// <summary>
        /// Init copies the source's settings. PostInit then reclassifies the new model's materials.
        /// If src has no model, this copy keeps the defaults and Pass stays all ones.
        /// </summary>
        public Model(Model src)
        {
            Init(src);

            if (mModel != null) {
                PostInit();
                mModel.Update();
            }
        }

        public void Dispose()
        {
            if (mModel != null) {
                mModel.Dispose();
                mModel = null;
            }
        }

        /// <summary>
        /// Always returns true, so callers test BasicModel for null instead, as
        /// ModelObject.LoadModel does. texDir is not passed to the BasicModel.
        /// </summary>
        public bool Load(string i3rName, string texDir = null)
        {
            // load .i3r
            mModel = new Sce.PlayStation.HighLevel.Model.BasicModel(i3rName, 0);
            PostInit();
            mModel.Update();

            return true;
        }

        public BasicModel BasicModel {
            get {
                return mModel;
            }
        }

        /// <summary>
        /// An index at or past Motions.Length is ignored without error.
        /// </summary>
        public void SetCurrentMotion(int no)
        {
            if (mModel != null)
                if (no < mModel.Motions.Length)
                    mModel.SetCurrentMotion(no, 0.0f);
        }

        /// <summary>
        /// Converts a frame step into the value given to BasicModel.Animate by dividing by the
        /// current motion's FrameRate. For example, a step of 2 with a FrameRate of 60 passes 2/60.
        /// </summary>
        public void Animate(float step)
        {
            if (mModel != null)
                if (mModel.CurrentMotion < mModel.Motions.Length)
                    mModel.Animate(step / mModel.Motions[mModel.CurrentMotion].FrameRate);
        }

        /// <summary>
        /// Returns 0 when there is no model or the index is past the last motion.
        /// </summary>
        public float GetMotionMaxFrame(int no)
        {
            BasicMotion motion = ((mModel != null) && (no < mModel.Motions.Length)) ? mModel.Motions[no] : null;
            return (motion != null) ? motion.FrameEnd : 0.0f;
        }

        public BasicMotion[] Motions { get { return mModel != null ? mModel.Motions : null; } }

        /// <summary>
        /// Unlike SetCurrentMotion, this also rejects negative indices. MotionObject uses it to
        /// decide whether to touch the model.
        /// </summary>
        public bool HasMotion(int no)
        {
            return mModel != null && no >= 0 && no < mModel.Motions.Length;
        }

        public bool LightEnable {
            get {
                return mLightEnable;
            }
            set {
                mLightEnable = value;
            }
        }

        /// <summary>
        /// With no model loaded, nothing is drawn.
        /// </summary>
        public void Draw(Scene scene)
        {
            if (mModel != null) {
                Display.DrawModel(this, scene);
            }
        }

        public void SetWorldMatrix(ref Matrix4 mtx)
        {
            if (mModel != null) {
                mModel.SetWorldMatrix(ref mtx);
            }
        }

        public void Update()
        {
            if(mModel != null) mModel.Update();
        }

        public void ReverseCullFace()
        {
            libdef.Log(3, "Model.ReverseCullFace");
        }

        public void SetAllMaterialKey(bool bSort, float Key)
        {
            libdef.Log(3, "Model.SetAllMaterialKey", bSort, Key);
        }

        public void SetZMask(bool flag)
        {
            libdef.Log(3, "Model.SetZMask", flag);
        }

        public void SetCollisionBothFace(bool flag)
        {
            libdef.Log(3, "Model.SetCollisionBothFace", flag);
        }

        public string GetName()
        {
            return mName;
        }

        public void GetBoundary(out Boundary boundary)
        {
            libdef.Log(5, "Model.GetBoundary");

            boundary = null;
        }

        public Vector4 GetCenter(Matrix4 matrix)
        {
            libdef.Log(5, "Model.GetCenter", matrix);

            return new Vector4();
        }

        public float GetRadius()
        {
            libdef.Log(5, "Model.GetRadius");

            return 0.0f;
        }

        public int GetNumNode()
        {
            return mModel != null ? mModel.Bones.Length : 0;
        }

        public BasicBone FindNode(string name)
        {
            return mModel.FindBone(name);
        }

        public BasicBone GetNode(int index)
        {
            return mModel.Bones[index];
        }

        public int GetNodeIndexByName(string nodeName)
        {
            return mModel.FindBoneIndex(nodeName);
        }

        public string GetNodeName(int index)
        {
            return mModel.Bones[index].Name;
        }

        /// <summary>
        /// Only hides or shows a single bone, so both indices must match. Visibility is set to 1 or
        /// 0.
        /// </summary>
        public void SetNodeEnable(int nodeIndexC, int nodeIndexR, bool bEnable)
        {
            if (nodeIndexC != nodeIndexR) {
                // Remapping one node onto another is not supported.
                throw new NotSupportedException();
            }
            mModel.Bones[nodeIndexC].Visibility = bEnable ? 1 : 0;
        }

        /// <summary>
        /// With no source model, this resets to defaults. Otherwise it copies the name, lighting
        /// flag and TransparentKey, and builds a new BasicModel from the source's. mNodeDictionary
        /// is a reference type, so the copy shares the same dictionary object as src.
        /// </summary>
        protected void Init(Model src)
        {
            if (src == null || src.mModel == null) {
                mName = null;
                mModel = null;
                mReplace = false;
                mLightEnable = true;
                mNodeDictionary = null;
                TransparentKey = 2000;
                return;
            }

            mName = src.mName;
            mModel = new Sce.PlayStation.HighLevel.Model.BasicModel(src.mModel);
            mReplace = false;
            mLightEnable = src.mLightEnable;
            mNodeDictionary = src.mNodeDictionary;
            TransparentKey = src.TransparentKey;
        }

        /// <summary>
        /// A material with blending enabled goes to the transparent pass and any other to the
        /// opaque pass. When there is no model, Pass is left as it was.
        /// </summary>
        protected void PostInit()
        {
            uint pass = 0;
            if (mModel != null) {
                // set materials opaque or transparent each
                foreach (BasicMaterial mtrl in mModel.Materials) {
                    mtrl.PassMask = (uint)(mtrl.BlendEnable ? PassType.Transparent : PassType.Opaque);
                    pass |= mtrl.PassMask;
                }
                Pass = pass;
            }
        }

        protected void GetBoundary(out Boundary boundary, Matrix4 matrix)
        {
            libdef.Log(5, "Model.GetBoundary", matrix);

            boundary = null;
        }

        protected string mName;
        protected BasicModel mModel;
        protected bool mReplace;
        protected bool mLightEnable;
        /// <summary>
        /// Copied by reference in Init and never read here.
        /// </summary>
        protected Dictionary<string, int> mNodeDictionary;
    }
}
