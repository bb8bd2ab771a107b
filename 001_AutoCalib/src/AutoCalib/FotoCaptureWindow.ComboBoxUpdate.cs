/*
 * Fills a Windows Forms combo box for one camera capability with the capability's description
 * strings, the currently selected position and whether the user may change it, then hands all
 * three to setComboBox. The selected position comes from the NikonEnum when one is given,
 * otherwise from a matching nikonCamera property.
 */
using System;
using System.Windows.Forms;
using Nikon;

namespace AutoCalib
{
    /// <summary>
    /// Capture Windows for Photo Capture
    /// </summary>
    public partial class FotoCaptureWindow : Form
    {
        /// <summary>
        /// The setable check uses cam, while the descriptions and the fallback properties come from
        /// nikonCamera.
        /// </summary>
        private void updateComboBox(ComboBox box, NikonCamState cam, NikonEnum e, eNkMAIDCapability cap)
        {
            // Stays -1 when no camera is present or when the capability has no matching case
            // below.
            int index = -1;
            string[] values = null;

            bool writeable = false;
            // With no camera, values stays null, index stays -1 and writeable stays false.
            if (nikonCamera.isPresent)
            {
                writeable = cam.capIsSetable(cap);
                values = nikonCamera.getDescriptions(e, cap);
                // Enum-backed capabilities carry their own current index, so the switch is only
                // needed when e is null.
                if (e != null)
                {
                    index = e.Index;
                }
                else if (values != null)
                {
                    // Each property's numeric value is used directly as the list position. For
                    // example, a property value of 2 selects the third description.
                    switch (cap)
                    {
                        case eNkMAIDCapability.kNkMAIDCapability_MeteringMode:
                            index = (int) nikonCamera.meteringmode;

                            break;
                        case eNkMAIDCapability.kNkMAIDCapability_AFMode:
                            index = (int) nikonCamera.afmode;
                            break;
                        case eNkMAIDCapability.kNkMAIDCapability_FocusMode:
                            index = (int) nikonCamera.focusmode;
                            break;
                        case eNkMAIDCapability.kNkMAIDCapability_JpegCompressionPolicy:
                            index = (int) nikonCamera.jpegcompressionpolicy;
                            break;
                        case eNkMAIDCapability.kNkMAIDCapability_AFLockOnEx:
                            index = (int) nikonCamera.aflockonex;
                            break;
                        case eNkMAIDCapability.kNkMAIDCapability_Active_D_Lighting:
                            index = (int) nikonCamera.activedlighing;
                            break;
                        case eNkMAIDCapability.kNkMAIDCapability_VignetteControl:
                            index = (int) nikonCamera.vignettecontrol;
                            break;
                        case eNkMAIDCapability.kNkMAIDCapability_HDRMode:
                            index = (int) nikonCamera.hdrmode;
                            break;
                        case eNkMAIDCapability.kNkMAIDCapability_LiveViewAFArea:
                            index = (int) nikonCamera.liveViewAF;
                            break;
                        case eNkMAIDCapability.kNkMAIDCapability_AutoDistortion:
                            index = (int) nikonCamera.autodistortion;
                            break;
                        // Any other capability keeps index -1 even though values were loaded.
                        default:
                            break;
                    }
                }
            }

            // Runs on every path, including when no camera is present.
            setComboBox(box, values, index, writeable);
        }
    }
}
