using System;
using System.Windows.Forms;

namespace AutoCalib
{
    public unsafe class WebcamPreviewWindow : Form
    {
        public WebcamPreviewWindow(sbyte* visionEngineIP)
        {
            throw new NotImplementedException("issue 4: WebcamPreviewWindow");
        }
    }
}
