// Stand-in for the Nikon camera wrapper API (namespace Nikon), simulating a camera.
// Written from its callers (NikonCamState and FotoCaptureWindow in 001_AutoCalib): the camera
// itself, its capabilities held in memory, capture and live view.

using System;
using System.Collections.Generic;

namespace Nikon
{
    public delegate void ImageReadyDelegate(NikonDevice sender, NikonImage image);

    public delegate void CaptureCompleteDelegate(NikonDevice sender, int data);

    public delegate void CapabilityChangedDelegate(NikonDevice sender, eNkMAIDCapability capability);

    /// <summary>
    /// The simulated camera. Each capability has one type and is read and written only through
    /// the Get/Set pair of that type; another type, an unsupported capability, a read-only one or
    /// a value out of range throws a NikonException. The other spellings of a capability
    /// (SimulatedCamera.Aliases) reach the same value. A Set that changes a value raises
    /// CapabilityChanged under the wrapper's name of the capability.
    /// </summary>
    public class NikonDevice
    {
        /// <summary>
        /// How many reads of ContrastAF answer 18 (busy) after a start, before 16 (focused).
        /// </summary>
        private const int FocusBusyReads = 3;

        private readonly NikonManager manager;
        private readonly Dictionary<eNkMAIDCapability, Capability> caps = SimulatedCamera.CreateCapabilities();
        private readonly object sync = new object();
        private int photoCount;
        private bool capturing;
        private int focusBusyReads;

        internal NikonDevice(NikonManager manager)
        {
            this.manager = manager;
        }

        public event ImageReadyDelegate ImageReady;

        public event CaptureCompleteDelegate CaptureComplete;

        public event CapabilityChangedDelegate CapabilityChanged;

        public string Name
        {
            get { return SimulatedCamera.Model; }
        }

        /// <summary>
        /// Every supported capability, under the wrapper's names and under the other spellings.
        /// </summary>
        public NkMAIDCapInfo[] GetCapabilityInfo()
        {
            lock (sync)
            {
                var infos = new List<NkMAIDCapInfo>();
                foreach (KeyValuePair<eNkMAIDCapability, Capability> cap in caps)
                    infos.Add(new NkMAIDCapInfo(cap.Key, cap.Value.CanSet));
                foreach (KeyValuePair<eNkMAIDCapability, eNkMAIDCapability> alias in SimulatedCamera.Aliases)
                    infos.Add(new NkMAIDCapInfo(alias.Key, caps[alias.Value].CanSet));
                return infos.ToArray();
            }
        }

        public NkMAIDCapInfo GetCapabilityInfo(eNkMAIDCapability cap)
        {
            lock (sync)
                return new NkMAIDCapInfo(cap, Find(cap).CanSet);
        }

        public string GetString(eNkMAIDCapability cap)
        {
            lock (sync)
                return (string)Find(cap, CapType.String).Value;
        }

        public NikonEnum GetEnum(eNkMAIDCapability cap)
        {
            lock (sync)
                return ((NikonEnum)Find(cap, CapType.Enum).Value).Copy();
        }

        public NikonRange GetRange(eNkMAIDCapability cap)
        {
            lock (sync)
                return ((NikonRange)Find(cap, CapType.Range).Value).Copy();
        }

        /// <summary>
        /// The one float capability is ExposureStatus, the light meter's reading for the current
        /// aperture, shutter speed and sensitivity (SimulatedCamera.MeterReading).
        /// </summary>
        public double GetFloat(eNkMAIDCapability cap)
        {
            lock (sync)
            {
                Find(cap, CapType.Float);
                return SimulatedCamera.MeterReading(
                    Selected(eNkMAIDCapability.kNkMAIDCapability_Aperture),
                    Selected(eNkMAIDCapability.kNkMAIDCapability_ShutterSpeed),
                    Selected(eNkMAIDCapability.kNkMAIDCapability_Sensitivity));
            }
        }

        public uint GetUnsigned(eNkMAIDCapability cap)
        {
            lock (sync)
            {
                Capability c = Find(cap, CapType.Unsigned);
                if (c == caps[eNkMAIDCapability.kNkMAIDCapability_ContrastAF] && focusBusyReads > 0)
                {
                    focusBusyReads--;
                    return 18;
                }
                return (uint)c.Value;
            }
        }

        public int GetInteger(eNkMAIDCapability cap)
        {
            lock (sync)
                return (int)Find(cap, CapType.Integer).Value;
        }

        public bool GetBoolean(eNkMAIDCapability cap)
        {
            lock (sync)
                return (bool)Find(cap, CapType.Boolean).Value;
        }

        public void SetString(eNkMAIDCapability cap, string value)
        {
            lock (sync)
                Change(cap, CapType.String, value ?? "");
        }

        public void SetBoolean(eNkMAIDCapability cap, bool value)
        {
            lock (sync)
                Change(cap, CapType.Boolean, value);
        }

        /// <summary>
        /// Setting ContrastAF (spelled MfDrive by the callers) starts the contrast autofocus,
        /// which works in live view only.
        /// </summary>
        public void SetUnsigned(eNkMAIDCapability cap, uint value)
        {
            lock (sync)
            {
                Capability c = Settable(cap, CapType.Unsigned);
                if (value < c.Min || value > c.Max)
                    throw Error(cap, string.Format("{0} is outside {1}..{2}", value, c.Min, c.Max), eNkMAIDResult.kNkMAIDResult_ValueOutOfBounds);
                if (c == caps[eNkMAIDCapability.kNkMAIDCapability_ContrastAF])
                {
                    if ((uint)caps[eNkMAIDCapability.kNkMAIDCapability_LiveViewStatus].Value == 0)
                        throw Error(cap, "live view is off", eNkMAIDResult.kNkMAIDResult_NotLiveView);
                    focusBusyReads = FocusBusyReads;
                    return;
                }
                Change(cap, CapType.Unsigned, value);
            }
        }

        public void SetRange(eNkMAIDCapability cap, NikonRange value)
        {
            lock (sync)
            {
                var range = (NikonRange)Settable(cap, CapType.Range).Value;
                if (value == null || value.Value < range.Min || value.Value > range.Max)
                    throw Error(cap, string.Format("value outside {0}..{1}", range.Min, range.Max), eNkMAIDResult.kNkMAIDResult_ValueOutOfBounds);
                if (value.Value != range.Value)
                {
                    range.Value = value.Value;
                    Changed(cap);
                }
            }
        }

        public void SetEnum(eNkMAIDCapability cap, NikonEnum value)
        {
            lock (sync)
            {
                var list = (NikonEnum)Settable(cap, CapType.Enum).Value;
                if (value == null || value.Index < 0 || value.Index >= list.Length)
                    throw Error(cap, string.Format("index outside 0..{0}", list.Length - 1), eNkMAIDResult.kNkMAIDResult_ValueOutOfBounds);
                if (value.Index != list.Index)
                {
                    list.Index = value.Index;
                    Changed(cap);
                }
            }
        }

        /// <summary>
        /// Runs a process capability; the only one is AutoFocus (AutofocusCamera), which always
        /// finds focus.
        /// </summary>
        public void Start(eNkMAIDCapability cap)
        {
            lock (sync)
                Find(cap, CapType.Process);
        }

        /// <summary>
        /// Takes the next photo (SimulatedCamera.Photo). ImageReady with the JPEG and then
        /// CaptureComplete with the photo's number (1, 2, ...) follow on the manager's thread.
        /// A second Capture before that throws kNkMAIDResult_DeviceBusy.
        /// </summary>
        public void Capture()
        {
            byte[] jpeg;
            int number;
            lock (sync)
            {
                if (capturing)
                    throw new NikonException("Capture: a capture is in progress.", eNkMAIDResult.kNkMAIDResult_DeviceBusy);
                jpeg = SimulatedCamera.Photo(photoCount);
                number = ++photoCount;
                capturing = true;
            }
            manager.Post(() =>
            {
                lock (sync)
                    capturing = false;
                try
                {
                    ImageReadyDelegate imageReady = ImageReady;
                    if (imageReady != null)
                        imageReady(this, new NikonImage(NikonImageType.Jpeg, jpeg));
                }
                finally
                {
                    CaptureCompleteDelegate captureComplete = CaptureComplete;
                    if (captureComplete != null)
                        captureComplete(this, number);
                }
            });
        }

        /// <summary>
        /// In live view: a frame showing the photo the next Capture will deliver.
        /// </summary>
        public NikonLiveViewImage GetLiveViewImage()
        {
            lock (sync)
            {
                if ((uint)caps[eNkMAIDCapability.kNkMAIDCapability_LiveViewStatus].Value == 0)
                    throw new NikonException("GetLiveViewImage: live view is off.", eNkMAIDResult.kNkMAIDResult_NotLiveView);
                return new NikonLiveViewImage(SimulatedCamera.Photo(photoCount));
            }
        }

        /// <summary>
        /// The capability a name stands for; throws when the camera does not have it.
        /// </summary>
        private Capability Find(eNkMAIDCapability cap)
        {
            Capability c;
            if (!caps.TryGetValue(SimulatedCamera.OwnName(cap), out c))
                throw Error(cap, "not supported", eNkMAIDResult.kNkMAIDResult_NotSupported);
            return c;
        }

        private Capability Find(eNkMAIDCapability cap, CapType type)
        {
            Capability c = Find(cap);
            if (c.Type != type)
                throw Error(cap, string.Format("is {0}, not {1}", c.Type, type), eNkMAIDResult.kNkMAIDResult_UnexpectedDataType);
            return c;
        }

        private Capability Settable(eNkMAIDCapability cap, CapType type)
        {
            Capability c = Find(cap, type);
            if (!c.CanSet)
                throw Error(cap, "cannot be set", eNkMAIDResult.kNkMAIDResult_OperationRefused);
            return c;
        }

        private void Change(eNkMAIDCapability cap, CapType type, object value)
        {
            Capability c = Settable(cap, type);
            if (!value.Equals(c.Value))
            {
                c.Value = value;
                Changed(cap);
            }
        }

        private void Changed(eNkMAIDCapability cap)
        {
            eNkMAIDCapability own = SimulatedCamera.OwnName(cap);
            manager.Post(() =>
            {
                CapabilityChangedDelegate handler = CapabilityChanged;
                if (handler != null)
                    handler(this, own);
            });
        }

        private string Selected(eNkMAIDCapability cap)
        {
            var list = (NikonEnum)caps[cap].Value;
            return (string)list.GetEnumValueByIndex(list.Index);
        }

        private static NikonException Error(eNkMAIDCapability cap, string what, eNkMAIDResult code)
        {
            return new NikonException(string.Format("{0}: {1}.", cap, what), code);
        }
    }
}
