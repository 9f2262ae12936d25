/*
 * Drives skeletal motion playback on top of TexAnimObject's texture animation. Each paired call
 * (SetRepeat, SetRate, SetFrame, Stop, Play, Pause, Action) forwards to the motion half here and
 * the texture half in the base class. frameNow is the playhead, frameOld is the frame reported by
 * GetMotionFrame, frameAdd is the per-Action step and is nonzero while playing, and frameRate is
 * the step Play copies in. Node matrix arrays are built lazily from bone poses and dropped in
 * DeleteModel.
 */
namespace Mellavia
{
    using System;
    using static CPPCompatibleWithSTL;
    using Sce.PlayStation.Core;
    using Sce.PlayStation.Core.Graphics;
    using Sce.PlayStation.HighLevel.Model;

    public class MotionObject : TexAnimObject
    {
        protected class LinkNodeIndex
        {
            public LinkNodeIndex()
            { }

	        public Matrix4 localParent;
            public Matrix4 modelParent;
	        public char nodeIndex;
	        public char parentIndex;
        };
        public delegate void ChangeParentCallback(string aParentName);
        public delegate bool ChangeScaleCallback(string pParentName);

        public MotionObject()
        {
            Init();
	    }

        public MotionObject(Model pModel)
        {
            Init();
            SetModel(pModel);
        }

        public override void Dispose()
        {
            base.Dispose();
            //リンク削除
            InitLinkToParent(null, 1.0f, Vector3.Zero);
        }

        /// <summary>
        /// Clearing both caches makes the next GetNodeLocalModel or GetNodeLocalParent rebuild them
        /// from the new model's bones.
        /// </summary>
        public override void DeleteModel()
        {
            base.DeleteModel();
            nodeLocalModel_ = null;
            nodeLocalParent_ = null;
        }

	    /// <summary>
	    /// Built once from the bones' local poses and then cached. Later pose changes are not
	    /// reflected until DeleteModel clears the cache. A model must be loaded on the first call.
	    /// </summary>
	    public override Matrix4[] GetNodeLocalModel()
	    {
		    if (nodeLocalModel_ == null)
            {
                // Sized from the bone count, so a model with no bones caches an empty array.
                nodeLocalModel_ = new Matrix4[m_pModel.GetNumNode()];
                for (int n = 0; n < nodeLocalModel_.Length; n++)
                {
                    BasicBone bone = m_pModel.GetNode(n);

                    // Scale, then rotation, then translation, taken from the bone's local pose.
                    nodeLocalModel_[n] = Matrix4.Translation(bone.Translation) * bone.Rotation.ToMatrix4() * Matrix4.Scale(bone.Scaling);
                }
            }
            return nodeLocalModel_;
	    }

        public void InitLinkToParent(ModelObject pParentObject, float scale, Vector3 pOffset, ChangeScaleCallback pChangeScaleCallback = null, ChangeParentCallback pChangeParentCallback = null, bool bApplyParentScale = true)
        {
        }

        /// <summary>
        /// The flag is only stored and read back by IsReverseModel.
        /// </summary>
        public void SetReverseModel(bool bReverse)
        {
            bReverseModel = bReverse;
        }

        public bool IsReverseModel()
        {
            return bReverseModel;
        }

        public void SetNodeScale(string pNodeName, float scale)
        {
        }

        public override Model Model
        {
            get {
                return m_pModel;
            }
        }

        public void SetRepeat(bool flag)
        {
            SetMotionRepeat(flag);
            SetTexAnimRepeat(flag);
        }

	    public void SetRate(float rate)
	    {
            SetMotionRate(rate);
            SetTexAnimRate(rate);
        }

	    public virtual void SetFrame(float frame)
	    {
		    SetMotionFrame(frame);
		    SetTexAnimFrame(frame);
	    }
	
	    // テクスチャも一緒に停止と再生、一時停止
      public virtual void Stop()
	    {
		    StopMotion();
		    StopTexAnim();
	    }
	
	    public void Play()
	    {
		    PlayMotion();
		    PlayTexAnim();
	    }
	
	    public void Pause()
	    {
		    PauseMotion();
		    PauseTexAnim();
	    }

	    public virtual void Action()
	    {
		    ActionMotion();
		    ActionTexAnim();
	    }

        /// <summary>
        /// Changing the motion number resets repeatFrame. Calling again with the same number and
        /// the same frame does nothing: at motion 2, frame 5, SetMotionNo(2, 5) is a no-op, while
        /// SetMotionNo(2, 10) resets both frames to 10. The frame fields change even when the model
        /// lacks that motion; only the model update is skipped.
        /// </summary>
        public void SetMotionNo(int no, float frame=0.0f)
	    {
            bool bChange = false;

            if (motionNo != no) {
                motionNo = no;
                repeatFrame = 0.0f;
                bChange = true;
            }
            if (bChange || frame != frameNow) {
                frameOld = frameNow = frame;
                bChange = true;
            }
		    // The frame is passed to Model.Animate, which divides it by the motion's FrameRate.
		    if(bChange && m_pModel != null && m_pModel.HasMotion(no))
            {
                m_pModel.SetCurrentMotion(no);
			    m_pModel.Animate(frame);
            }
	    }

	    public void SetMotionRepeat(bool flag)
	    {
            bRepeat = flag;
	    }

	    public void SetMotionRepeatFrame(float frame)
	    {
            repeatFrame = frame;
	    }

	    public void SetMotionRate(float rate)
	    {
            frameRate = rate;
	    }

	    /// <summary>
	    /// Ignored while no motion is selected (motionNo below 0) or when the frame equals
	    /// frameNow. Without a model, only the frame fields change.
	    /// </summary>
	    public void SetMotionFrame(float frame)
	    {
            if (motionNo >= 0 && frame != frameNow)
            {
                if (m_pModel != null)
                {
                    m_pModel.SetCurrentMotion(motionNo);
                    m_pModel.Animate(frame);
                }
                frameOld = frameNow = frame;
            }
	    }

        public void ConvertLocalToModel()
        {
            libdef.Log(3, "ConvertLocalToModel");
        }

        /// <summary>
        /// Each entry is the parent bone's model-space matrix from GetNodeLocalModel, so the first
        /// call fills both caches. A model must be loaded.
        /// </summary>
        public Matrix4[] GetNodeLocalParent()
	    {
            if (nodeLocalParent_ == null) {
                nodeLocalParent_ = new Matrix4[m_pModel.GetNumNode()];
                for (int n = 0; n < nodeLocalParent_.Length; n++ )
                {
                    BasicBone bone = m_pModel.GetNode(n);
                    // Uses the parent bone's matrix; a root with a negative ParentBone gets the
                    // identity.
                    nodeLocalParent_[n] = bone.ParentBone >= 0 ? GetNodeLocalModel()[bone.ParentBone] : Matrix4.Identity;
                }
            }
		    return nodeLocalParent_;
	    }

	    // モーションのレート、リピート取得
	    public int GetMotionNo()
	    {
		    return motionNo;
	    }

	    public bool GetMotionRepeat()
	    {
		    return bRepeat;
	    }

	    public float GetMotionRate()
	    {
		    return frameRate;
	    }

	    /// <summary>
	    /// Returns frameOld, which ActionMotion brings level with frameNow after each step.
	    /// </summary>
	    public float GetMotionFrame()
	    {
		    return frameOld;
	    }

	    public float GetMotionFrameNow()
	    {
		    return frameNow;
	    }

	    /// <summary>
	    /// Returns 0 with no model or no motion selected.
	    /// </summary>
	    public float GetMotionMaxFrame()
	    {
            return (m_pModel != null && motionNo >= 0) ? m_pModel.GetMotionMaxFrame(motionNo) : 0.0f;
	    }

	    // モーション操作関数
	    public void StopMotion()
	    {
		    SetMotionFrame(0.0f);
            frameAdd = 0.0f;
	    }

	    public void PlayMotion()
	    {
		    frameAdd = frameRate;
	    }

	    public void PauseMotion()
	    {
		    frameAdd = 0.0f;
	    }

	    public void SetBlendMotionNo(int no, float blendStartFrame,
		    float blendEndFrame, float blendMotionStartFrame)
	    {
            libdef.Log(5, "MotionObject.SetBlendMotionNo", no, blendStartFrame, blendEndFrame, blendMotionStartFrame);
	    }

	    public int GetBlendMotionNo()
	    {
		    return m_BlendMotionNo;
	    }

	    public bool IsPlayingBlendMotion()
	    {
		    return false;
	    }

	    public bool IsPlayingMotion()
	    {
		    return (frameAdd != 0.0f);
	    }

	    /// <summary>
	    /// With no motion selected the maximum is 0, so any frame at or above 0 counts as ended.
	    /// </summary>
	    public bool EndOfMotion()
	    {
            return ((m_pModel == null) || (GetMotionFrame() >= GetMotionMaxFrame()));
	    }

	    /// <summary>
	    /// Only positive steps advance. With maxFrame 30, frameNow 28 and frameAdd 2, the sum
	    /// reaches 30: repeat rewinds to 0 through SetMotionFrame, and no repeat clamps to 30 and
	    /// stops. Without a model the maximum is 0, so the first step already hits the end.
	    /// </summary>
	    public void ActionMotion()
	    {
		    if(frameAdd > 0.0f && motionNo >= 0)
		    {
                float maxFrame = GetMotionMaxFrame();

                if (frameNow + frameAdd >= maxFrame)
                {                    
                    if (bRepeat)
                    {
                        SetMotionFrame(0.0f);
                        frameNow = 0.0f;
                    }
                    else
                    {
                        frameAdd = 0.0f;
                        frameNow = maxFrame;
                    }
                }
                else
                {
                    frameNow += frameAdd;
                }
                if (m_pModel != null)
                    m_pModel.Animate(frameAdd);
                if (frameOld != frameNow)
                    frameOld = frameNow;
		    }
	    }

        /// <summary>
        /// motionNo -1 means no motion is selected, and the frame methods check for it. frameRate 1
        /// makes Play step one frame per Action.
        /// </summary>
        protected void Init()
	    {
            m_bApplyParentScale = true;
		    
            motionNo				= -1;
		    nodeLocalParent_		= null;
            nodeLocalModel_         = null;

		    repeatFrame				= 0.0f;
		    frameRate				= 1.0f;
		    frameOld				= 0.0f;
		    frameNow				= 0.0f;
		    frameAdd				= 0.0f;

		    m_BlendMotionNo			= -1;
		    m_BlendStartFrame		= 0.0f;
		    m_BlendEndFrame			= 0.0f;
		    m_BlendMotionStartFrame	= 0.0f;

		    bRepeat					= false;
		    bReverseModel			= false;

            pParentObject           = null;
	    
	    }

        /// <summary>
        /// Returns the cache as is, without building it, so it is null until GetNodeLocalModel has
        /// run.
        /// </summary>
        protected override Matrix4[] GetNodeLocalModelForDraw()
	    {
		    return nodeLocalModel_;
	    }

        protected int motionNo;
        protected Matrix4[] nodeLocalParent_;
        protected Matrix4[] nodeLocalModel_;
        protected float repeatFrame;
        protected float frameRate;
        protected float frameOld;
        protected float frameNow;
        protected float frameAdd;
        protected int m_BlendMotionNo;
        protected float m_BlendStartFrame;
        protected float m_BlendEndFrame;
        protected float m_BlendMotionStartFrame;

        protected bool bRepeat;
        protected bool bReverseModel;

        protected vector<LinkNodeIndex> linkNodeTable;

        protected ModelObject pParentObject;
        protected bool m_bApplyParentScale;
    };
}
