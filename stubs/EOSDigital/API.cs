// Stand-in for the Canon EOS camera API (the EOSDigital wrapper of Canon's EDSDK), its API
// namespace, simulating one connected camera. Written from its only caller,
// GenericPhotoCaptureWindow in 001_AutoCalib, with only the members it uses. A photo is
// "downloaded" as the next JPEG of the folder named by AUTOCALIB_CAMERA_IMAGES, the same photos
// the Nikon stand-in delivers (a plain grey frame when the variable is not set).

using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using EOSDigital.SDK;

namespace EOSDigital.API
{
    public delegate void CameraAddedHandler(CanonAPI sender);
    public delegate void GeneralExceptionHandler(object sender, Exception ex);
    public delegate void SDKExceptionHandler(object sender, ErrorCode ex);
    public delegate void ProgressHandler(object sender, int progress);
    public delegate void StateChangeHandler(Camera sender, StateEventID eventID, int parameter);
    public delegate void DownloadHandler(Camera sender, DownloadInfo Info);
    public delegate void CameraUpdateHandler(Camera sender);

    /// <summary>
    /// The SDK's error reports; the simulated camera makes none.
    /// </summary>
    public static class ErrorHandler
    {
        public static event GeneralExceptionHandler SevereErrorHappened;
        public static event SDKExceptionHandler NonSevereErrorHappened;
    }

    /// <summary>
    /// The SDK handle: the simulated camera is connected from the start, so CameraAdded is not
    /// raised.
    /// </summary>
    public class CanonAPI : IDisposable
    {
        private readonly Camera camera = new Camera();

        public event CameraAddedHandler CameraAdded;

        public List<Camera> GetCameraList()
        {
            return new List<Camera> { camera };
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A camera setting value: its SDK code and the text the camera shows for it.
    /// </summary>
    public class CameraValue
    {
        public string StringValue { get; private set; }
        public int IntValue { get; private set; }

        public CameraValue(string stringValue, int intValue)
        {
            StringValue = stringValue;
            IntValue = intValue;
        }

        public static explicit operator string(CameraValue value)
        {
            return value.StringValue;
        }

        internal static CameraValue Find(CameraValue[] values, Predicate<CameraValue> match)
        {
            CameraValue value = Array.Find(values, match);
            if (value == null)
                throw new ArgumentException("Unknown camera value");
            return value;
        }
    }

    public static class AvValues
    {
        internal static readonly CameraValue[] Values =
        {
            new CameraValue("2.8", 0x20), new CameraValue("4.0", 0x28), new CameraValue("5.6", 0x30),
            new CameraValue("8.0", 0x38), new CameraValue("11", 0x40),
        };

        public static CameraValue GetValue(int value) { return CameraValue.Find(Values, v => v.IntValue == value); }
        public static CameraValue GetValue(string value) { return CameraValue.Find(Values, v => v.StringValue == value); }
    }

    public static class TvValues
    {
        internal static readonly CameraValue[] Values =
        {
            new CameraValue("1/20", 0x6B), new CameraValue("1/40", 0x73), new CameraValue("1/80", 0x7B),
            new CameraValue("1/160", 0x83),
        };

        public static CameraValue GetValue(int value) { return CameraValue.Find(Values, v => v.IntValue == value); }
        public static CameraValue GetValue(string value) { return CameraValue.Find(Values, v => v.StringValue == value); }
    }

    public static class ISOValues
    {
        internal static readonly CameraValue[] Values =
        {
            new CameraValue("ISO 100", 0x48), new CameraValue("ISO 200", 0x50), new CameraValue("ISO 400", 0x58),
            new CameraValue("ISO 800", 0x60),
        };

        public static CameraValue GetValue(int value) { return CameraValue.Find(Values, v => v.IntValue == value); }
        public static CameraValue GetValue(string value) { return CameraValue.Find(Values, v => v.StringValue == value); }
    }

    public class DownloadInfo
    {
        public string FileName { get; set; }
    }

    /// <summary>
    /// The simulated camera: settings held in memory; a shot raises DownloadReady from another
    /// thread, as the SDK does, and DownloadFile writes the next photo.
    /// </summary>
    public class Camera : IDisposable
    {
        private readonly Dictionary<PropertyID, int> settings = new Dictionary<PropertyID, int>
        {
            { PropertyID.Av, AvValues.Values[0].IntValue },
            { PropertyID.Tv, TvValues.Values[0].IntValue },
            { PropertyID.ISO, ISOValues.Values[0].IntValue },
        };
        private int photoCount;

        public event ProgressHandler ProgressChanged;
        public event StateChangeHandler StateChanged;
        public event DownloadHandler DownloadReady;
        public event CameraUpdateHandler CameraHasShutdown;

        public string DeviceName { get { return "Canon EOS 5D Mark III"; } }
        public bool SessionOpen { get; private set; }
        public bool IsDisposed { get; private set; }

        public void OpenSession() { SessionOpen = true; }
        public void CloseSession() { SessionOpen = false; }
        public void UILock(bool lockState) { }
        public void SetCapacity(int bytesPerSector, int numberOfFreeClusters) { }
        public void AutoFocus() { }
        public bool IsOldCanon() { return false; }
        public void Dispose() { IsDisposed = true; }

        public void SetSetting(PropertyID propID, object value, int inParam = 0)
        {
            settings[propID] = Convert.ToInt32(value);
        }

        public int GetInt32Setting(PropertyID propID, int inParam = 0)
        {
            int value;
            return settings.TryGetValue(propID, out value) ? value : 0;
        }

        public CameraValue[] GetSettingsList(PropertyID propID)
        {
            switch (propID)
            {
                case PropertyID.Av: return AvValues.Values;
                case PropertyID.Tv: return TvValues.Values;
                case PropertyID.ISO: return ISOValues.Values;
                default: return new CameraValue[0];
            }
        }

        public void TakePhotoAsync()
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                DownloadHandler handler = DownloadReady;
                if (handler != null)
                    handler(this, new DownloadInfo { FileName = String.Format("IMG_{0:D4}.JPG", photoCount + 1) });
            });
        }

        public void TakePhotoShutterNonAFAsync()
        {
            TakePhotoAsync();
        }

        public void DownloadFile(DownloadInfo Info, string directory)
        {
            File.WriteAllBytes(Path.Combine(directory, Info.FileName), Nikon.SimulatedCamera.Photo(photoCount++));
        }
    }
}
