using System;
using System.Windows.Forms;

namespace AutoCalib
{
    public class RenameWindow : Form
    {
        public RenameWindow(VRWall aconf, string calibName, uint maxLength)
        {
            throw new NotImplementedException("issue 4: RenameWindow");
        }
    }
}
