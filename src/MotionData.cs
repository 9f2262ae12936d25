/*
 * Holds per-motion metadata: a node count and a maximum frame read back through getters, plus a
 * Matrix4 field for node-local parent data. Construction, Load, Init and Delete log their
 * arguments through the inherited Log. Load returns true and IsPreCalcAllFrame returns true
 * whatever flags were passed.
 */
namespace Mellavia
{
    using Sce.PlayStation.Core;

    public class MotionData : libdef
    {
        public MotionData()
        {
            Log(2, "MotionData");
        }

        public MotionData(string i3mName, bool bPreCalcAllFrame = false)
        {
            Log(2, "MotionData", i3mName, bPreCalcAllFrame);
        }

        public bool Load(string i3mName, bool bPreCalcAllFrame = false)
        {
            Log(3, "MotionData.Load", i3mName, bPreCalcAllFrame);

            return true;
        }

        /// <summary>
        /// Returns the field's default of 0 unless code with access to the protected field sets it.
        /// </summary>
        public int GetNumNode()
        {
            return numNode;
        }

        /// <summary>
        /// Same as GetNumNode: 0 unless a subclass assigns maxFrame.
        /// </summary>
        public float GetMaxFrame()
        {
            return maxFrame;
        }

        public string GetNodeName(int index)
        {
            Log(5, "MotionData.GetNodeName", index);
            return null;
        }

        public bool IsPreCalcAllFrame()
        {
            return true;
        }

        protected void Init()
        {
            Log(2, "MotionData.Init");
        }

        protected void Delete()
        {
            Log(2, "MotionData.Delete");
        }

        protected int numNode;
        protected float maxFrame;

        protected Matrix4 m_pNodeLocalParent;
    };
}
