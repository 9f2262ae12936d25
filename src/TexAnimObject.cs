/*
 * Lets a model's textures change over time through registered TexAnimList entries. On load or
 * SetModel it records each texture slot in m_OriginalTexture and writes those back before the
 * model is replaced or deleted, so the model returns to the textures it loaded with. Animations go
 * into an index-addressed list that can have null gaps. SetTexAnimNo selects one, and the frame
 * fields mirror MotionObject's motion fields, with SetTexAnimFrame wrapping or clamping to the
 * animation's maximum frame. Draw applies the current frame's texture just before drawing.
 */
namespace Mellavia
{
    using Sce.PlayStation.Core;
    using Sce.PlayStation.Core.Graphics;
    using Sce.PlayStation.HighLevel.Model;
    using static CPPCompatibleWithSTL;

    public class TexAnimObject : ModelObject
    {
        /// <summary>
        /// Runs after ModelObject's constructor. This Init hides the base Init, so each constructor
        /// resets only its own class's fields.
        /// </summary>
        public TexAnimObject()
        {
            Init();
        }

        /// <summary>
        /// Deselects and clears every animation before the base disposes the model.
        /// </summary>
        public override void Dispose()
        {
            DeleteTexAnimAll();
            base.Dispose();
        }

        /// <summary>
        /// Records the original textures only when the load produced a model.
        /// </summary>
        public override bool LoadModel(string i3rName, string texDir = null)
        {
            if (base.LoadModel(i3rName, texDir)) {
                SetOriginalTexture();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the recorded textures back into the current model before the base disposes it.
        /// m_OriginalTexture must exist whenever a model is present.
        /// </summary>
        public override void SetModel(Model pModel)
        {
            if (Model != null && Model.BasicModel != null) {
                int size = m_OriginalTexture.Length;
                for (int n = 0; n < size; n++) {
                    Model.BasicModel.Textures[n].Texture = m_OriginalTexture[n];
                }                
                m_OriginalTexture = null;
            }
            base.SetModel(pModel);
            SetOriginalTexture();
        }

        /// <summary>
        /// With a record, the original textures are restored; without one, every texture slot is
        /// set to null before the base disposes the model.
        /// </summary>
        public override void DeleteModel()
        {
            if (Model != null && Model.BasicModel != null) {
                if (m_OriginalTexture != null) {
                    int size = m_OriginalTexture.Length;
                    for (int n = 0; n < size; n++) {
                        Model.BasicModel.Textures[n].Texture = m_OriginalTexture[n];
                    }
                    m_OriginalTexture = null;
                }
                else if (Model.BasicModel.Textures != null)
                {
                    int size = Model.BasicModel.Textures.Length;
                    for (int n = 0; n < size; n++)
                    {
                        Model.BasicModel.Textures[n].Texture = null;
                    }
                }
            }
            base.DeleteModel();
        }

        /// <summary>
        /// Leaves m_OriginalTexture unchanged when there is no model.
        /// </summary>
        protected void SetOriginalTexture()
        {
            if (Model != null && Model.BasicModel != null) {
                BasicTexture[] src_textures = Model.BasicModel.Textures;
                int size = src_textures.Length;
                m_OriginalTexture = new Texture[size];
                for (int n = 0; n < size; n++) {
                    m_OriginalTexture[n] = src_textures[n].Texture;     // shallow copy
                }
            }
        }

        /// <summary>
        /// Clears the slot first, which deselects it if it is the current animation, so callers
        /// must select again after replacing it. Capacity grows to the next multiple of 8 above no:
        /// (no + 8) &amp; -8 gives 8 for no 5 and 16 for no 8.
        /// </summary>
        public void RegisterTexAnim(int no, TexAnimList pTexAnimList)
        {
            DeleteTexAnim(no);
            if (m_TexAnimList.capacity() <= no) {
                int n = 8;
                int newSize = (no + n) & -n;
                m_TexAnimList.reserve(newSize);
            }
            if (m_TexAnimList.size() <= no) {
                m_TexAnimList.resize(no+1, null);    // filled with NULL
            }
            m_TexAnimList[no] = pTexAnimList;
        }

        /// <summary>
        /// Indices out of range are ignored. Deselecting the current animation first lets
        /// SetTexAnimNo put its time-0 textures back on the model.
        /// </summary>
        public void DeleteTexAnim(int no)
        {
            if (0 <= no && no < m_TexAnimList.size()) {
                if (m_TexAnimNo == no) {
                    SetTexAnimNo(-1);
                }
                m_TexAnimList[no] = null;
            }
        }

        public void DeleteTexAnimAll()
        {
            for (int n = 0; n < m_TexAnimList.size(); n++) {
                DeleteTexAnim(n);
            }
        }

        /// <summary>
        /// Negative times are skipped. A null model is still passed on to the TexAnimList.
        /// </summary>
        public void SetTexture(float time)
        {
            if (m_pTexAnim != null && time >= 0.0f) {
                BasicModel model = (m_pModel != null) ? m_pModel.BasicModel : null;
                m_pTexAnim.SetTextureToModel(model, time);
            }
        }

        /// <summary>
        /// Uses m_FrameOld, the last normalized frame, not the frame ActionTexAnim has advanced to.
        /// </summary>
        public override void Draw(Scene pScene = null)
        {
            if (m_pTexAnim != null) {
                SetTexture(m_FrameOld);
            }
            base.Draw(pScene);
        }

        public TexAnimList GetTexAnim(int no)
        {
            if (0 <= no && no < m_TexAnimList.size()) {
                return m_TexAnimList[no];
            }
            return null;
        }

        public TexAnimList GetTexAnim()
        {
            return m_pTexAnim;
        }

        /// <summary>
        /// The same number is a no-op even if frame differs. The outgoing animation applies its
        /// time-0 textures before the switch, and an unregistered or out-of-range number leaves no
        /// animation selected.
        /// </summary>
        public void SetTexAnimNo(int no, float frame = 0.0f)
        {
            if (m_TexAnimNo != no) {
                m_TexAnimNo = no;
                if (m_pTexAnim != null) {
                    SetTexture(0.0f);
                }
                if (0 <= m_TexAnimNo && m_TexAnimNo < m_TexAnimList.size())
                    m_pTexAnim = m_TexAnimList[m_TexAnimNo];
                else
                    m_pTexAnim = null;
                if (m_pTexAnim != null) {
                    m_FrameOld = -1.0f;
                    SetTexAnimFrame(frame);
                }
            }
        }

        public void SetTexAnimRepeat(bool flag)
        {
            m_bRepeat = flag;
        }

        public void SetTexAnimRate(float rate)
        {
            m_FrameRate = rate;
        }

        /// <summary>
        /// With repeat and maxFrame 10, 23 becomes 3 and -4 becomes 6. Without repeat they clamp to
        /// 10 and 0. A maxFrame of 0 uses the clamp branch even with repeat. With no animation
        /// selected only m_FrameNow is set.
        /// </summary>
        public void SetTexAnimFrame(float frame)
        {
            m_FrameNow = frame;
            if (m_pTexAnim != null) {
                float maxFrame = m_pTexAnim.GetMaxFrame();
                if (m_bRepeat && maxFrame != 0.0f) {
                    if (m_FrameNow >= maxFrame) {
                        do {
                            m_FrameNow -= maxFrame;
                        } while (m_FrameNow >= maxFrame);
                    }
                    else if (m_FrameNow < 0.0f) {
                        do {
                            m_FrameNow += maxFrame;
                        } while (m_FrameNow < 0.0f);
                    }
                }
                else {
                    if (m_FrameNow > maxFrame)
                        m_FrameNow = maxFrame;
                    else if (m_FrameNow < 0.0f)
                        m_FrameNow = 0.0f;
                }
                m_FrameOld = m_FrameNow;
            }
        }

        public int GetTexAnimNo()
        {
            return m_TexAnimNo;
        }

        public bool GetTexAnimRepeat()
        {
            return m_bRepeat;
        }

        public float GetTexAnimRate()
        {
            return m_FrameRate;
        }

        /// <summary>
        /// Returns m_FrameOld, the value normalized by SetTexAnimFrame.
        /// </summary>
        public float GetTexAnimFrame()
        {
            return m_FrameOld;
        }

        public void StopTexAnim()
        {
            SetTexAnimFrame(0.0f);
            m_FrameAdd = 0.0f;
        }

        public void PlayTexAnim()
        {
            m_FrameAdd = m_FrameRate;
        }

        public void PauseTexAnim()
        {
            m_FrameAdd = 0.0f;
        }

        public bool IsPlayingTexAnim()
        {
            return (m_FrameAdd != 0.0f);
        }

        /// <summary>
        /// With no animation selected the maximum is 0, so any frame at or above 0 counts as ended.
        /// </summary>
        public bool EndOfTexAnim()
        {
            return (GetTexAnimFrame() >= GetTexAnimMaxFrame());
        }

        public float GetTexAnimMaxFrame()
        {
            return (m_pTexAnim != null) ? m_pTexAnim.GetMaxFrame() : 0.0f;
        }

        /// <summary>
        /// Normalizes the current frame before advancing, so the frame drawn lags one step:
        /// m_FrameNow 3 with step 1 sets m_FrameOld to 3 and m_FrameNow to 4. Negative rates step
        /// backward and wrap when repeating.
        /// </summary>
        public void ActionTexAnim()
        {
            SetTexAnimFrame(m_FrameNow);
            m_FrameNow += m_FrameAdd;
        }

        /// <summary>
        /// m_TexAnimNo -1 means no animation is selected.
        /// </summary>
        protected void Init()
        {
            m_TexAnimNo = -1;
            m_pTexAnim = null;
            m_bRepeat = false;
            m_FrameRate = 1.0f;
            m_FrameOld = 0.0f;
            m_FrameNow = 0.0f;
            m_FrameAdd = 0.0f;

            m_TexAnimList.reserve(8);
        }

        protected int m_TexAnimNo;
        protected TexAnimList m_pTexAnim;
        protected bool m_bRepeat;
        protected float m_FrameRate;
        protected float m_FrameOld;
        protected float m_FrameNow;
        protected float m_FrameAdd;
        /// <summary>
        /// One entry per model texture slot, holding the same Texture references; null when none
        /// has been recorded.
        /// </summary>
        protected Sce.PlayStation.Core.Graphics.Texture[] m_OriginalTexture;

        protected vector<TexAnimList> m_TexAnimList = new vector<TexAnimList>();
    };
}
