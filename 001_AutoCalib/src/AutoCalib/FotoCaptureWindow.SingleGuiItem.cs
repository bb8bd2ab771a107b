/*
 * Refreshes the single form control that belongs to one camera capability, reading its value from
 * the given camera state. A switch on the capability identifier picks the control and the helper
 * that suits its kind: combo boxes, a progress bar, a label or check boxes. Most calls pass the
 * control, the state object, a value read from that state (or null) and the same capability
 * identifier. The updateGUIinProgress flag is raised before the switch and lowered after it, so it
 * is true only while a control is being rewritten here.
 */
using System.Windows.Forms;
using Nikon;

namespace AutoCalib
{
    /// <summary>
    /// Window for controling the camera and taking photos
    /// </summary>
    public partial class FotoCaptureWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// Updates the GUI for a single camera parameter
        /// </summary>
        /// <param name="cam">Actual camera state</param>
        /// <param name="cap">Identifier of the camera parameter</param>
        private void updateSingleGUIItem(NikonCamState cam, eNkMAIDCapability cap)
        {
            // Raised first so that any code reading updateGUIinProgress sees true for the whole
            // time the selected control is being changed by this method.
            updateGUIinProgress = true;
            // There is no default case, so a capability without a case changes no control; only
            // the flag goes on and off. Calling again with the same capability simply repeats the
            // refresh.
            switch (cap)
            {
                #region switch (cap)
                // Each case pairs one capability with one control. The capability identifier is
                // passed again as the last argument, so the helper gets both the state object and
                // the capability it must handle.
                case eNkMAIDCapability.kNkMAIDCapability_Compressionlevel:
                    updateComboBox(comboBoxCompressionLevel, cam, cam.compressionlevel, eNkMAIDCapability.kNkMAIDCapability_Compressionlevel);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_ExposureMode:
                    updateComboBox(comboBoxExposureMode, cam, cam.exposuremode, eNkMAIDCapability.kNkMAIDCapability_ExposureMode);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_ShootingMode:
                    updateComboBox(comboBoxShootingMode, cam, cam.shootingmode, eNkMAIDCapability.kNkMAIDCapability_ShootingMode);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_Aperture:
                    updateComboBox(comboBoxAperture, cam, cam.aperture, eNkMAIDCapability.kNkMAIDCapability_Aperture);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_ShutterSpeed:
                    updateComboBox(comboBoxShutter, cam, cam.shutter, eNkMAIDCapability.kNkMAIDCapability_ShutterSpeed);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_Sensitivity:
                    updateComboBox(comboBoxISO, cam, cam.sensitivity, eNkMAIDCapability.kNkMAIDCapability_Sensitivity);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_ImageSize:
                    updateComboBox(comboBoxImageSize, cam, cam.imagesize, eNkMAIDCapability.kNkMAIDCapability_ImageSize);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_PictureControl:
                    updateComboBox(comboBoxPictureControl, cam, cam.picturecontrol, eNkMAIDCapability.kNkMAIDCapability_PictureControl);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_FocusAreaMode:
                    updateComboBox(comboBoxFocusAreaMode, cam, cam.focusareamode, eNkMAIDCapability.kNkMAIDCapability_FocusAreaMode);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_PreferredArea:
                    updateComboBox(comboBoxFocusPrefArea, cam, cam.focuspreferredarea, eNkMAIDCapability.kNkMAIDCapability_PreferredArea);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_AFSPriority:
                    updateComboBox(comboBoxAFSPriority, cam, cam.afspriority, eNkMAIDCapability.kNkMAIDCapability_AFSPriority);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_AFCPriority:
                    updateComboBox(comboBoxAFCPriority, cam, cam.afcpriority, eNkMAIDCapability.kNkMAIDCapability_AFCPriority);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_WBMode:
                    updateComboBox(comboBoxWhiteBalanceMode, cam, cam.wbmode, eNkMAIDCapability.kNkMAIDCapability_WBMode);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_MeteringMode:
                    // Null is passed instead of a field of cam for this combo box and for several
                    // below, so the helper receives only the state object and the capability
                    // identifier for these controls.
                    updateComboBox(comboBoxMeteringMode, cam, null, eNkMAIDCapability.kNkMAIDCapability_MeteringMode);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_FocusMode:
                    updateComboBox(comboBoxFocusMode, cam, null, eNkMAIDCapability.kNkMAIDCapability_FocusMode);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_AFMode:
                    updateComboBox(comboBoxAFMode, cam, null, eNkMAIDCapability.kNkMAIDCapability_AFMode);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_BatteryLevel:
                    // The battery level is cast to uint because that is the value type this
                    // progress bar helper takes.
                    updateProgressbar(progressBarBatteryLevel, cam, (uint)cam.batterylevel, eNkMAIDCapability.kNkMAIDCapability_BatteryLevel);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_ExposureStatus:
                    // Exposure status is shown as label text rather than as a selectable list like
                    // the settings above.
                    updateLabel(labelExposureStatus, cam, cam.exposurestatus, eNkMAIDCapability.kNkMAIDCapability_ExposureStatus);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_CompressionPolicy:
                    updateComboBox(comboBoxCompressionPolicy, cam, null, eNkMAIDCapability.kNkMAIDCapability_CompressionPolicy);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_AFLockOnEx:
                    updateComboBox(comboBoxAFLockOnEx, cam, null, eNkMAIDCapability.kNkMAIDCapability_AFLockOnEx);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_LockCamera:
                    // From here the check boxes receive a value read from cam: isLocked for the
                    // lock box, then shootnocard, isocontrol, noisereduction and enablebracketing
                    // for the boxes that follow.
                    updateCheckBox(checkBoxLockCamera, cam, cam.isLocked, eNkMAIDCapability.kNkMAIDCapability_LockCamera);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_ShootNoCard:
                    updateCheckBox(checkBoxShootNoCard, cam, cam.shootnocard, eNkMAIDCapability.kNkMAIDCapability_ShootNoCard);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_IsoControl:
                    updateCheckBox(checkBoxISOControl, cam, cam.isocontrol, eNkMAIDCapability.kNkMAIDCapability_IsoControl);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_NoiseReduction:
                    updateCheckBox(checkBoxNoiseReduction, cam, cam.noisereduction, eNkMAIDCapability.kNkMAIDCapability_NoiseReduction);
                    break;

                // Bracketing follows the same pattern, with enablebracketing deciding the state of
                // its check box.
                case eNkMAIDCapability.kNkMAIDCapability_Bracketing:
                    updateCheckBox(checkBoxBracketing, cam, cam.enablebracketing, eNkMAIDCapability.kNkMAIDCapability_Bracketing);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_Live_Show:
                    // isLiveView is numeric and is turned into a bool here: 0 leaves the box
                    // unchecked, while 1 or any other nonzero value checks it. Both branches pass
                    // the same control and capability, so only the bool differs.
                    if (cam.isLiveView != 0) updateCheckBox(checkBoxLiveView, cam, true, eNkMAIDCapability.kNkMAIDCapability_Live_Show);
                    else updateCheckBox(checkBoxLiveView, cam, false, eNkMAIDCapability.kNkMAIDCapability_Live_Show);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_ADLighting:
                    // Active D-Lighting, vignette control and auto distortion all pass null as the
                    // value, like the earlier combo boxes without a state field.
                    updateComboBox(comboBoxActive_D_Lighting, cam, null, eNkMAIDCapability.kNkMAIDCapability_ADLighting);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_VignetteControl:
                    updateComboBox(comboBoxVignetteControl, cam, null, eNkMAIDCapability.kNkMAIDCapability_VignetteControl);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_AutoDistortionControl:
                    updateComboBox(comboBoxAutoDistortion, cam, null, eNkMAIDCapability.kNkMAIDCapability_AutoDistortionControl);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_LiveViewAFAreaMode:
                    // The live view AF area mode reads its own state field, afmodeAtLiveview,
                    // while the live view AF focus case right after it passes null.
                    updateComboBox(comboBoxAFModeAtLiveview, cam, cam.afmodeAtLiveview, eNkMAIDCapability.kNkMAIDCapability_LiveViewAFAreaMode);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_LiveViewAFFocus:
                    updateComboBox(comboBoxLiveViewAF, cam, null, eNkMAIDCapability.kNkMAIDCapability_LiveViewAFFocus);
                    break;
                case eNkMAIDCapability.kNkMAIDCapability_HDR:
                    // HDR is the last capability handled; any identifier not matched above falls
                    // out of the switch unchanged.
                    updateComboBox(comboBoxHDRMode, cam, null, eNkMAIDCapability.kNkMAIDCapability_HDR);
                    break;
                #endregion
            }

            // Lowered once the switch ends, whether or not a case matched, so the flag is back to
            // false before the method returns.
            updateGUIinProgress = false;
        }
    }
}
