using System;
using System.Windows.Forms;

namespace AutoCalib
{
    public class EditPresetWindow : Form
    {
        public EditPresetWindow(VRWall aconf, string viewConfigName)
        {
            throw new NotImplementedException("issue 5: Edit Preset");
        }
    }
}
