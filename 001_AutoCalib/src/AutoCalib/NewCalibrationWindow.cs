using System;
using System.Windows.Forms;

namespace AutoCalib
{
    public partial class NewCalibrationWindow : Form
    {
        public NewCalibrationWindow(VRWall aconf)
        {
            throw new NotImplementedException("issue 6: NewCalibrationWindow");
        }

        private void panelProjectorParameters_Visiblechanged(object sender, EventArgs e) { throw new NotImplementedException("issue 6"); }
        private void buttonNextFinish_Click(object sender, EventArgs e) { throw new NotImplementedException("issue 6"); }
        private void buttonstartcomputation_Click(object sender, EventArgs e) { throw new NotImplementedException("issue 6"); }
        private void backgroundWorkerReceiveCalibrationData_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e) { throw new NotImplementedException("issue 6"); }
        private void backgroundWorkerSavecalibrationData_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e) { throw new NotImplementedException("issue 6"); }
        private void saveCameraSettings() { throw new NotImplementedException("issue 6"); }
    }
}
