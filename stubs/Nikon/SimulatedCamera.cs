// Stand-in for the Nikon camera wrapper API (namespace Nikon), simulating a camera.
// Written from its callers (NikonCamState and FotoCaptureWindow in 001_AutoCalib): the
// simulated camera's capabilities, its light meter and where its photos come from.

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;

namespace Nikon
{
    internal enum CapType
    {
        String,
        Enum,
        Unsigned,
        Integer,
        Float,
        Boolean,
        Range,
        Process,
    }

    /// <summary>
    /// One capability of the simulated camera: its type, whether it can be set, and its value
    /// (string, uint, int, bool, NikonRange or NikonEnum; none for Float and Process, which the
    /// device computes or runs). Unsigned values must lie in Min..Max.
    /// </summary>
    internal class Capability
    {
        public CapType Type;
        public bool CanSet;
        public object Value;
        public uint Min;
        public uint Max;
    }

    internal static class SimulatedCamera
    {
        public const string Model = "D810";

        /// <summary>
        /// The other spellings of the callers, each mapped to the capability it stands for.
        /// </summary>
        public static readonly Dictionary<eNkMAIDCapability, eNkMAIDCapability> Aliases =
            new Dictionary<eNkMAIDCapability, eNkMAIDCapability>
        {
            { eNkMAIDCapability.kNkMAIDCapability_AttachedLens, eNkMAIDCapability.kNkMAIDCapability_LensInfo },
            { eNkMAIDCapability.kNkMAIDCapability_AutofocusCamera, eNkMAIDCapability.kNkMAIDCapability_AutoFocus },
            { eNkMAIDCapability.kNkMAIDCapability_MfDrive, eNkMAIDCapability.kNkMAIDCapability_ContrastAF },
            { eNkMAIDCapability.kNkMAIDCapability_Liveview, eNkMAIDCapability.kNkMAIDCapability_LiveViewStatus },
            { eNkMAIDCapability.kNkMAIDCapability_LiveViewAFArea, eNkMAIDCapability.kNkMAIDCapability_LiveViewAF },
            { eNkMAIDCapability.kNkMAIDCapability_ISOControl, eNkMAIDCapability.kNkMAIDCapability_IsoControl },
            { eNkMAIDCapability.kNkMAIDCapability_CompressionPolicy, eNkMAIDCapability.kNkMAIDCapability_JpegCompressionPolicy },
            { eNkMAIDCapability.kNkMAIDCapability_Compressionlevel, eNkMAIDCapability.kNkMAIDCapability_CompressionLevel },
            { eNkMAIDCapability.kNkMAIDCapability_PreferredArea, eNkMAIDCapability.kNkMAIDCapability_FocusPreferredArea },
            { eNkMAIDCapability.kNkMAIDCapability_AFSPriority, eNkMAIDCapability.kNkMAIDCapability_AFsPriority },
            { eNkMAIDCapability.kNkMAIDCapability_AFCPriority, eNkMAIDCapability.kNkMAIDCapability_AFcPriority },
            { eNkMAIDCapability.kNkMAIDCapability_Bracketing, eNkMAIDCapability.kNkMAIDCapability_EnableBracketing },
            { eNkMAIDCapability.kNkMAIDCapability_Live_Show, eNkMAIDCapability.kNkMAIDCapability_LiveViewStatus },
            { eNkMAIDCapability.kNkMAIDCapability_ADLighting, eNkMAIDCapability.kNkMAIDCapability_Active_D_Lighting },
            { eNkMAIDCapability.kNkMAIDCapability_AutoDistortionControl, eNkMAIDCapability.kNkMAIDCapability_AutoDistortion },
            { eNkMAIDCapability.kNkMAIDCapability_LiveViewAFAreaMode, eNkMAIDCapability.kNkMAIDCapability_AFModeAtLiveView },
            { eNkMAIDCapability.kNkMAIDCapability_LiveViewAFFocus, eNkMAIDCapability.kNkMAIDCapability_LiveViewAF },
            { eNkMAIDCapability.kNkMAIDCapability_HDR, eNkMAIDCapability.kNkMAIDCapability_HDRMode },
            { eNkMAIDCapability.kNkMAIDCapability_JPEGCompressionPolicy, eNkMAIDCapability.kNkMAIDCapability_JpegCompressionPolicy },
            { eNkMAIDCapability.kNkMAIDCapability_ActiveDLighting, eNkMAIDCapability.kNkMAIDCapability_Active_D_Lighting },
            { eNkMAIDCapability.kNkMAIDCapability_faceEnable, eNkMAIDCapability.kNkMAIDCapability_LiveViewAF },
            { eNkMAIDCapability.kNkMAIDCapability_Shutter, eNkMAIDCapability.kNkMAIDCapability_ShutterSpeed },
            { eNkMAIDCapability.kNkMAIDCapability_ExposureProgram, eNkMAIDCapability.kNkMAIDCapability_ExposureMode },
            { eNkMAIDCapability.kNkMAIDCapability_AutoISOAllowed, eNkMAIDCapability.kNkMAIDCapability_IsoControl },
            { eNkMAIDCapability.kNkMAIDCapability_CC_Header, eNkMAIDCapability.kNkMAIDCapability_PictureControl },
            { eNkMAIDCapability.kNkMAIDCapability_AutofocusArea, eNkMAIDCapability.kNkMAIDCapability_FocusAreaMode },
            { eNkMAIDCapability.kNkMAIDCapability_AutofocusSelPoint, eNkMAIDCapability.kNkMAIDCapability_FocusPreferredArea },
            { eNkMAIDCapability.kNkMAIDCapability_AFModeSelect, eNkMAIDCapability.kNkMAIDCapability_AFMode },
            { eNkMAIDCapability.kNkMAIDCapability_ExAFAreaMovingMode, eNkMAIDCapability.kNkMAIDCapability_AFModeAtLiveView },
            { eNkMAIDCapability.kNkMAIDCapability_CroppingMode, eNkMAIDCapability.kNkMAIDCapability_VignetteControl },
            { eNkMAIDCapability.kNkMAIDCapability_ExAFLockon, eNkMAIDCapability.kNkMAIDCapability_AFLockOnEx },
            { eNkMAIDCapability.kNkMAIDCapability_ExD_Lighting, eNkMAIDCapability.kNkMAIDCapability_Active_D_Lighting },
            { eNkMAIDCapability.kNkMAIDCapability_ExHDRMode, eNkMAIDCapability.kNkMAIDCapability_HDRMode },
            { eNkMAIDCapability.kNkMAIDCapability_EFLiveView, eNkMAIDCapability.kNkMAIDCapability_LiveViewStatus },
            { eNkMAIDCapability.kNkMAIDCapability_LockCameraSettings, eNkMAIDCapability.kNkMAIDCapability_LockCamera },
            { eNkMAIDCapability.kNkMAIDCapability_EFShootingNoCard, eNkMAIDCapability.kNkMAIDCapability_ShootNoCard },
        };

        /// <summary>
        /// The wrapper's name of the capability a name stands for.
        /// </summary>
        public static eNkMAIDCapability OwnName(eNkMAIDCapability cap)
        {
            eNkMAIDCapability own;
            return Aliases.TryGetValue(cap, out own) ? own : cap;
        }

        private static readonly string[] apertures =
        {
            "2.8", "3.2", "3.5", "4.0", "4.5", "5.0", "5.6", "6.3", "7.1", "8.0", "9.0", "10", "11",
            "13", "14", "16", "18", "20", "22",
        };

        private static readonly string[] shutterSpeeds =
        {
            "1\"", "1/2", "1/4", "1/8", "1/15", "1/20", "1/25", "1/30", "1/40", "1/50", "1/60", "1/80",
            "1/100", "1/125", "1/160", "1/200", "1/250", "1/500", "1/1000", "1/2000", "1/4000",
        };

        private static readonly string[] sensitivities =
        {
            "100", "125", "160", "200", "250", "320", "400", "500", "640", "800", "1000", "1250", "1600",
            "3200", "6400",
        };

        /// <summary>
        /// The capabilities of a freshly connected camera, under the wrapper's names.
        /// </summary>
        public static Dictionary<eNkMAIDCapability, Capability> CreateCapabilities()
        {
            var caps = new Dictionary<eNkMAIDCapability, Capability>();

            // The lens name is fixed here whatever is mounted, where a real camera reports the
            // lens attached to it.
            caps[eNkMAIDCapability.kNkMAIDCapability_LensInfo] = StringCap("AF-S NIKKOR 24-70mm f/2.8G ED", false);
            caps[eNkMAIDCapability.kNkMAIDCapability_UserComment] = StringCap("", true);

            caps[eNkMAIDCapability.kNkMAIDCapability_ShootingMode] = EnumCap(typeof(eNkMAIDShootingMode), 1);
            caps[eNkMAIDCapability.kNkMAIDCapability_ExposureMode] = EnumCap(typeof(eNkMAIDExposureMode), 0);
            caps[eNkMAIDCapability.kNkMAIDCapability_Aperture] = EnumCap(apertures, "5.6");
            caps[eNkMAIDCapability.kNkMAIDCapability_ShutterSpeed] = EnumCap(shutterSpeeds, "1/60");
            caps[eNkMAIDCapability.kNkMAIDCapability_Sensitivity] = EnumCap(sensitivities, "400");
            caps[eNkMAIDCapability.kNkMAIDCapability_ImageSize] = EnumCap(new object[] { "7360x4912", "5520x3680", "3680x2456" }, 0);
            caps[eNkMAIDCapability.kNkMAIDCapability_CompressionLevel] = EnumCap(new object[] { "JPEG Fine", "JPEG Normal", "JPEG Basic" }, 1);
            caps[eNkMAIDCapability.kNkMAIDCapability_PictureControl] = EnumCap(typeof(eNkMAIDPictureControl), 2);
            caps[eNkMAIDCapability.kNkMAIDCapability_FocusAreaMode] = EnumCap(new object[] { "Single", "Dynamic", "3D-tracking", "Group", "Auto" }, 4);
            caps[eNkMAIDCapability.kNkMAIDCapability_FocusPreferredArea] = EnumCap(Numbers(1, 15), 7);
            caps[eNkMAIDCapability.kNkMAIDCapability_AFsPriority] = EnumCap(new object[] { "Focus", "Release" }, 0);
            caps[eNkMAIDCapability.kNkMAIDCapability_AFcPriority] = EnumCap(new object[] { "Focus", "Release" }, 0);
            caps[eNkMAIDCapability.kNkMAIDCapability_WBMode] = EnumCap(new object[] { "Auto", "Incandescent", "Fluorescent", "Sunny", "Flash", "Cloudy", "Shade" }, 0);
            caps[eNkMAIDCapability.kNkMAIDCapability_AFModeAtLiveView] = EnumCap(typeof(eNkMAIDAFModeAtLiveView), 0);

            caps[eNkMAIDCapability.kNkMAIDCapability_MeteringMode] = UnsignedCap(0, typeof(eNkMAIDMeteringMode));
            caps[eNkMAIDCapability.kNkMAIDCapability_JpegCompressionPolicy] = UnsignedCap(0, typeof(eNkMAIDJpegCompressionPolicy));
            caps[eNkMAIDCapability.kNkMAIDCapability_FocusMode] = UnsignedCap(1, typeof(eNkMAIDFocusMode));
            caps[eNkMAIDCapability.kNkMAIDCapability_AFLockOnEx] = UnsignedCap(2, typeof(eNkMAIDAFLockOnEx));
            caps[eNkMAIDCapability.kNkMAIDCapability_AFMode] = UnsignedCap(2, typeof(eNkMAIDAFMode));
            caps[eNkMAIDCapability.kNkMAIDCapability_AutoDistortion] = UnsignedCap(0, typeof(eNkMAIDAutoDistortion));
            caps[eNkMAIDCapability.kNkMAIDCapability_Active_D_Lighting] = UnsignedCap(1, typeof(eNkMAIDActive));
            caps[eNkMAIDCapability.kNkMAIDCapability_VignetteControl] = UnsignedCap(1, typeof(eNkMAIDVignetteControl));
            caps[eNkMAIDCapability.kNkMAIDCapability_LiveViewStatus] = UnsignedCap(0, 0, 1);
            caps[eNkMAIDCapability.kNkMAIDCapability_LiveViewAF] = UnsignedCap(1, typeof(eNkMAIDLiveViewAF));
            caps[eNkMAIDCapability.kNkMAIDCapability_ImageColorSpace] = UnsignedCap(0, 0, 1);
            caps[eNkMAIDCapability.kNkMAIDCapability_HDRMode] = UnsignedCap(0, typeof(eNkMAIDHDRMode));
            caps[eNkMAIDCapability.kNkMAIDCapability_ContinuousShootingNum] = UnsignedCap(1, 1, 100);
            // Contrast AF in live view: set 0 to start it, then read 18 (busy) until 16 (focused).
            caps[eNkMAIDCapability.kNkMAIDCapability_ContrastAF] = UnsignedCap(16, 0, 18);

            caps[eNkMAIDCapability.kNkMAIDCapability_IsoControl] = BooleanCap(true);
            caps[eNkMAIDCapability.kNkMAIDCapability_ShootNoCard] = BooleanCap(false);
            caps[eNkMAIDCapability.kNkMAIDCapability_NoiseReduction] = BooleanCap(true);
            caps[eNkMAIDCapability.kNkMAIDCapability_EnableBracketing] = BooleanCap(false);
            caps[eNkMAIDCapability.kNkMAIDCapability_LockCamera] = BooleanCap(false);
            caps[eNkMAIDCapability.kNkMAIDCapability_EnableComment] = BooleanCap(false);

            // The battery level is fixed at 85 and never changes, where a real camera reports its
            // current charge.
            caps[eNkMAIDCapability.kNkMAIDCapability_BatteryLevel] = new Capability { Type = CapType.Integer, Value = 85 };
            caps[eNkMAIDCapability.kNkMAIDCapability_ExposureStatus] = new Capability { Type = CapType.Float };
            caps[eNkMAIDCapability.kNkMAIDCapability_ExposureComp] =
                new Capability { Type = CapType.Range, CanSet = true, Value = new NikonRange(-5.0, 5.0, 0.0) };
            caps[eNkMAIDCapability.kNkMAIDCapability_AutoFocus] = new Capability { Type = CapType.Process };

            return caps;
        }

        private static Capability StringCap(string value, bool canSet)
        {
            return new Capability { Type = CapType.String, CanSet = canSet, Value = value };
        }

        private static Capability EnumCap(object[] values, int index)
        {
            return new Capability { Type = CapType.Enum, CanSet = true, Value = new NikonEnum(values, index) };
        }

        private static Capability EnumCap(string[] values, string selected)
        {
            return EnumCap(values, Array.IndexOf(values, selected));
        }

        /// <summary>
        /// A list of the values of one of the eNkMAID value enums (boxed uints 0, 1, ...).
        /// </summary>
        private static Capability EnumCap(Type valueNames, int index)
        {
            return EnumCap(Numbers(0, Count(valueNames)), index);
        }

        private static Capability UnsignedCap(uint value, uint min, uint max)
        {
            return new Capability { Type = CapType.Unsigned, CanSet = true, Value = value, Min = min, Max = max };
        }

        /// <summary>
        /// An unsigned capability whose values are those of one of the eNkMAID value enums.
        /// </summary>
        private static Capability UnsignedCap(uint value, Type valueNames)
        {
            return UnsignedCap(value, 0, Count(valueNames) - 1);
        }

        private static uint Count(Type valueNames)
        {
            return (uint)System.Enum.GetNames(valueNames).Length;
        }

        private static Capability BooleanCap(bool value)
        {
            return new Capability { Type = CapType.Boolean, CanSet = true, Value = value };
        }

        /// <summary>
        /// The boxed uints first, first + 1, ... (count values).
        /// </summary>
        private static object[] Numbers(uint first, uint count)
        {
            var values = new object[count];
            for (uint i = 0; i < count; i++)
                values[i] = first + i;
            return values;
        }

        /// <summary>
        /// The light meter's reading in EV for the scene in front of the camera: -1.0 at f/4.0,
        /// 1/40 s and ISO 200 (the settings of NikonCamState.cameraAutoSetup), one more per stop
        /// of light the settings let in.
        /// </summary>
        public static double MeterReading(string aperture, string shutterSpeed, string sensitivity)
        {
            double n = Number(aperture);
            double t = shutterSpeed.StartsWith("1/") ? 1.0 / Number(shutterSpeed.Substring(2)) : Number(shutterSpeed.TrimEnd('"'));
            double iso = Number(sensitivity);
            // The reading follows from the three settings alone, for one fixed scene, where a real
            // camera's meter measures the light it sees. At the starting values f/5.6, 1/60 s and
            // ISO 400 it gives -1.0 - 0.97 - 0.58 + 1.0, rounded to -1.6.
            double stops = Math.Log(4.0 * 4.0 / (n * n), 2) + Math.Log(t * 40.0, 2) + Math.Log(iso / 200.0, 2);
            return Math.Round(-1.0 + stops, 1);
        }

        private static double Number(string text)
        {
            return double.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The environment variable that names the folder of the photos the camera delivers.
        /// </summary>
        public const string ImageFolderVariable = "AUTOCALIB_CAMERA_IMAGES";

        private static byte[] greyFrame;

        /// <summary>
        /// Photo number n (0, 1, ...): the JPEGs of the folder AUTOCALIB_CAMERA_IMAGES names,
        /// sorted by name and cycling; a plain grey frame when the variable is not set.
        /// </summary>
        public static byte[] Photo(int n)
        {
            // Photos come from files or a generated grey frame, not from a sensor, so the same n
            // always gives the same bytes as long as the folder stays the same.
            string folder = Environment.GetEnvironmentVariable(ImageFolderVariable);
            if (string.IsNullOrEmpty(folder))
                return GreyFrame();

            var files = new List<string>();
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder))
                {
                    string extension = Path.GetExtension(file).ToLowerInvariant();
                    if (extension == ".jpg" || extension == ".jpeg")
                        files.Add(file);
                }
            }
            if (files.Count == 0)
                throw new NikonException(string.Format("No JPEG in {0} ({1}).", folder, ImageFolderVariable));

            files.Sort(StringComparer.Ordinal);
            return File.ReadAllBytes(files[n % files.Count]);
        }

        private static byte[] GreyFrame()
        {
            if (greyFrame == null)
            {
                using (var bitmap = new Bitmap(640, 426))
                using (var stream = new MemoryStream())
                {
                    using (Graphics g = Graphics.FromImage(bitmap))
                        g.Clear(Color.FromArgb(128, 128, 128));
                    bitmap.Save(stream, ImageFormat.Jpeg);
                    greyFrame = stream.ToArray();
                }
            }
            return greyFrame;
        }
    }
}
