using System.Windows.Forms;
using VideoPlusInterface;

namespace VPlusMilestoneImp
{
    /// <summary>
    /// The video panel that MilestoneProvider hands out for a camera. The video itself is drawn by
    /// the SDK's renderer, which is not part of this project.
    /// </summary>
    public class MileStonePL : UserControl, IVideoPanel
    {
        public MileStonePL(MilestoneProvider provider)
        {
        }

        public void Close()
        {
            Dispose();
        }
    }
}
