// Stand-in for the Nikon camera wrapper API (namespace Nikon), simulating a camera.
// Written from its callers (NikonCamState and FotoCaptureWindow in 001_AutoCalib): the
// capability names they use and the value enums they list through Enum.GetNames.

namespace Nikon
{
    /// <summary>
    /// The capabilities of a camera. The first block holds the names of the wrapper itself; the
    /// second block holds the other spellings the callers use. Every name has a value of its own,
    /// and the simulated camera maps each other spelling onto the capability it stands for
    /// (SimulatedCamera.Aliases), so a value set under one spelling is read under the other.
    /// </summary>
    public enum eNkMAIDCapability : uint
    {
        kNkMAIDCapability_AutoFocus = 30,
        kNkMAIDCapability_BatteryLevel = 49,
        kNkMAIDCapability_ExposureStatus = 33035,
        kNkMAIDCapability_CompressionLevel = 33040,
        kNkMAIDCapability_ExposureMode = 33041,
        kNkMAIDCapability_ShutterSpeed = 33042,
        kNkMAIDCapability_Aperture = 33043,
        kNkMAIDCapability_ExposureComp = 33045,
        kNkMAIDCapability_MeteringMode = 33046,
        kNkMAIDCapability_Sensitivity = 33047,
        kNkMAIDCapability_WBMode = 33048,
        kNkMAIDCapability_FocusMode = 33056,
        kNkMAIDCapability_FocusAreaMode = 33057,
        kNkMAIDCapability_FocusPreferredArea = 33058,
        kNkMAIDCapability_AFsPriority = 33066,
        kNkMAIDCapability_AFcPriority = 33067,
        kNkMAIDCapability_LockCamera = 33089,
        kNkMAIDCapability_LensInfo = 33092,
        kNkMAIDCapability_UserComment = 33096,
        kNkMAIDCapability_ShootNoCard = 33108,
        kNkMAIDCapability_ImageSize = 33111,
        kNkMAIDCapability_IsoControl = 33132,
        kNkMAIDCapability_NoiseReduction = 33133,
        kNkMAIDCapability_EnableComment = 33142,
        kNkMAIDCapability_ShootingMode = 33165,
        kNkMAIDCapability_ContinuousShootingNum = 33198,
        kNkMAIDCapability_EnableBracketing = 33199,
        kNkMAIDCapability_AFMode = 33219,
        kNkMAIDCapability_JpegCompressionPolicy = 33233,
        kNkMAIDCapability_ImageColorSpace = 33243,
        kNkMAIDCapability_AFLockOnEx = 33268,
        kNkMAIDCapability_PictureControl = 33326,
        kNkMAIDCapability_Active_D_Lighting = 33330,
        kNkMAIDCapability_LiveViewStatus = 33342,
        kNkMAIDCapability_ContrastAF = 33344,
        kNkMAIDCapability_VignetteControl = 33388,
        kNkMAIDCapability_LiveViewAF = 33397,
        kNkMAIDCapability_AutoDistortion = 33410,
        kNkMAIDCapability_AFModeAtLiveView = 33552,
        kNkMAIDCapability_HDRMode = 33568,

        // Other spellings used by the callers; the comment names the capability each maps to.
        kNkMAIDCapability_AttachedLens = 0x10001,           // LensInfo
        kNkMAIDCapability_AutofocusCamera = 0x10002,        // AutoFocus
        kNkMAIDCapability_MfDrive = 0x10003,                // ContrastAF
        kNkMAIDCapability_Liveview = 0x10004,               // LiveViewStatus
        kNkMAIDCapability_LiveViewAFArea = 0x10005,         // LiveViewAF
        kNkMAIDCapability_ISOControl = 0x10006,             // IsoControl
        kNkMAIDCapability_CompressionPolicy = 0x10007,      // JpegCompressionPolicy
        kNkMAIDCapability_Compressionlevel = 0x10008,       // CompressionLevel
        kNkMAIDCapability_PreferredArea = 0x10009,          // FocusPreferredArea
        kNkMAIDCapability_AFSPriority = 0x1000A,            // AFsPriority
        kNkMAIDCapability_AFCPriority = 0x1000B,            // AFcPriority
        kNkMAIDCapability_Bracketing = 0x1000C,             // EnableBracketing
        kNkMAIDCapability_Live_Show = 0x1000D,              // LiveViewStatus
        kNkMAIDCapability_ADLighting = 0x1000E,             // Active_D_Lighting
        kNkMAIDCapability_AutoDistortionControl = 0x1000F,  // AutoDistortion
        kNkMAIDCapability_LiveViewAFAreaMode = 0x10010,     // AFModeAtLiveView
        kNkMAIDCapability_LiveViewAFFocus = 0x10011,        // LiveViewAF
        kNkMAIDCapability_HDR = 0x10012,                    // HDRMode
        kNkMAIDCapability_JPEGCompressionPolicy = 0x10013,  // JpegCompressionPolicy
        kNkMAIDCapability_ActiveDLighting = 0x10014,        // Active_D_Lighting
        kNkMAIDCapability_faceEnable = 0x10015,             // LiveViewAF
        kNkMAIDCapability_Shutter = 0x10016,                // ShutterSpeed
        kNkMAIDCapability_ExposureProgram = 0x10017,        // ExposureMode
        kNkMAIDCapability_AutoISOAllowed = 0x10018,         // IsoControl
        kNkMAIDCapability_CC_Header = 0x10019,              // PictureControl
        kNkMAIDCapability_AutofocusArea = 0x1001A,          // FocusAreaMode
        kNkMAIDCapability_AutofocusSelPoint = 0x1001B,      // FocusPreferredArea
        kNkMAIDCapability_AFModeSelect = 0x1001C,           // AFMode
        kNkMAIDCapability_ExAFAreaMovingMode = 0x1001D,     // AFModeAtLiveView
        kNkMAIDCapability_CroppingMode = 0x1001E,           // VignetteControl
        kNkMAIDCapability_ExAFLockon = 0x1001F,             // AFLockOnEx
        kNkMAIDCapability_ExD_Lighting = 0x10020,           // Active_D_Lighting
        kNkMAIDCapability_ExHDRMode = 0x10021,              // HDRMode
        kNkMAIDCapability_EFLiveView = 0x10022,             // LiveViewStatus
        kNkMAIDCapability_LockCameraSettings = 0x10023,     // LockCamera
        kNkMAIDCapability_EFShootingNoCard = 0x10024,       // ShootNoCard
    }

    // The value enums below are contiguous from 0: NikonCamState lists their names as combo
    // items and uses the camera's value (or the NikonEnum Index) as the position in that list.
    // Each name carries the prefix that NikonCamState.getDescriptions strips.

    public enum eNkMAIDShootingMode : uint
    {
        kNkMAIDShootingMode_S = 0,
        kNkMAIDShootingMode_CL,
        kNkMAIDShootingMode_CH,
        kNkMAIDShootingMode_Quiet,
        kNkMAIDShootingMode_SelfTimer,
        kNkMAIDShootingMode_MirrorUp,
    }

    public enum eNkMAIDExposureMode : uint
    {
        kNkMAIDExposureMode_Program = 0,
        kNkMAIDExposureMode_AperturePriority,
        kNkMAIDExposureMode_SpeedPriority,
        kNkMAIDExposureMode_Manual,
    }

    public enum eNkMAIDFocusMode : uint
    {
        kNkMAIDFocusMode_MF = 0,
        kNkMAIDFocusMode_AFs,
        kNkMAIDFocusMode_AFc,
        kNkMAIDFocusMode_AFa,
    }

    public enum eNkMAIDMeteringMode : uint
    {
        kNkMAIDMeteringMode_Matrix = 0,
        kNkMAIDMeteringMode_CenterWeighted,
        kNkMAIDMeteringMode_Spot,
        kNkMAIDMeteringMode_HighlightWeighted,
    }

    public enum eNkMAIDAFMode : uint
    {
        kNkMAIDAFMode_S = 0,
        kNkMAIDAFMode_C,
        kNkMAIDAFMode_A,
        kNkMAIDAFMode_M_FIX,
        kNkMAIDAFMode_M_SEL,
    }

    public enum eNkMAIDJpegCompressionPolicy : uint
    {
        kNkMAIDJpegCompressionPolicy_Size = 0,
        kNkMAIDJpegCompressionPolicy_Quality,
    }

    public enum eNkMAIDAFLockOnEx : uint
    {
        kNkMAIDAFLockOnEx_Off = 0,
        kNkMAIDAFLockOnEx_Short,
        kNkMAIDAFLockOnEx_ShortNormal,
        kNkMAIDAFLockOnEx_Normal,
        kNkMAIDAFLockOnEx_NormalLong,
        kNkMAIDAFLockOnEx_Long,
    }

    public enum eNkMAIDPictureControl : uint
    {
        kNkMAIDPictureControl_Standard = 0,
        kNkMAIDPictureControl_Neutral,
        kNkMAIDPictureControl_Vivid,
        kNkMAIDPictureControl_Monochrome,
        kNkMAIDPictureControl_Portrait,
        kNkMAIDPictureControl_Landscape,
    }

    public enum eNkMAIDActive : uint
    {
        kNkMAIDActive_D_Lighting_High = 0,
        kNkMAIDActive_D_Lighting_Normal,
        kNkMAIDActive_D_Lighting_Low,
        kNkMAIDActive_D_Lighting_Off,
        kNkMAIDActive_D_Lighting_ExtraHigh,
        kNkMAIDActive_D_Lighting_Auto,
    }

    public enum eNkMAIDVignetteControl : uint
    {
        kNkMAIDVignetteControl_High = 0,
        kNkMAIDVignetteControl_Normal,
        kNkMAIDVignetteControl_Low,
        kNkMAIDVignetteControl_Off,
    }

    public enum eNkMAIDLiveViewAF : uint
    {
        kNkMAIDLiveViewAF_Face = 0,
        kNkMAIDLiveViewAF_Wide,
        kNkMAIDLiveViewAF_Normal,
        kNkMAIDLiveViewAF_Subject,
    }

    public enum eNkMAIDAutoDistortion : uint
    {
        kNkMAIDAutoDistortion_Off = 0,
        kNkMAIDAutoDistortion_On,
    }

    public enum eNkMAIDAFModeAtLiveView : uint
    {
        kNkMAIDAFModeAtLiveView_AFs = 0,
        kNkMAIDAFModeAtLiveView_AFf,
        kNkMAIDAFModeAtLiveView_MF,
    }

    public enum eNkMAIDHDRMode : uint
    {
        kNkMAIDHDRMode_Off = 0,
        kNkMAIDHDRMode_On,
        kNkMAIDHDRMode_Series,
    }

    /// <summary>
    /// The error codes the simulated camera raises in a NikonException. (The callers also test
    /// for 137, out of focus, which this camera never reports: its lens always focuses.)
    /// </summary>
    public enum eNkMAIDResult
    {
        kNkMAIDResult_UnexpectedError = 1,
        kNkMAIDResult_NotSupported,
        kNkMAIDResult_UnexpectedDataType,
        kNkMAIDResult_ValueOutOfBounds,
        kNkMAIDResult_OperationRefused,
        kNkMAIDResult_NotLiveView,
        kNkMAIDResult_DeviceBusy = 152,
    }
}
