/*
 * Describes a motion loaded by name or built from MotionData. Node count and maximum frame are
 * answered by forwarding to the held motionData. Construction and node assignment log their
 * arguments through Log, inherited from libdef.
 */
namespace Mellavia
{
    using Sce.PlayStation.Core;

    public class Motion : libdef
    {
        public Motion(string i3mName, bool bPreCalcAllFrame = false)
        {
            Log(2, "Motion", i3mName, bPreCalcAllFrame);
        }

        public Motion(MotionData motionData)
        {
            Log(2, "Motion", motionData);
        }

        /// <summary>
        /// Forwards to motionData, which must be non-null when this is called.
        /// </summary>
        public int GetNumNode()
        {
            return motionData.GetNumNode();
        }

        public float GetMaxFrame()
        {
            return motionData.GetMaxFrame();
        }

        public MotionData GetMotionData()
        {
            return motionData;
        }

        public void AssignNode(Model pModel)
        {
            Log(3, "Motion.AssignNode", pModel);
        }

        public void GetMotion()
        {
            Log(5, "Motion.GetMotion");
        }

        protected MotionData motionData;
        protected ushort assignTable;
        protected bool bLoadMotionData;
    };
}
