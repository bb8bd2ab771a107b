// Stand-in for the Nikon camera wrapper API (namespace Nikon), simulating a camera.
// Written from its callers (NikonCamState and FotoCaptureWindow in 001_AutoCalib): the value
// types a device hands out and the exception it throws.

using System;

namespace Nikon
{
    /// <summary>
    /// What GetCapabilityInfo reports for one capability.
    /// </summary>
    public struct NkMAIDCapInfo
    {
        public eNkMAIDCapability ulID;
        private bool canSet;

        internal NkMAIDCapInfo(eNkMAIDCapability id, bool canSet)
        {
            ulID = id;
            this.canSet = canSet;
        }

        public bool CanSet()
        {
            return canSet;
        }
    }

    /// <summary>
    /// A list of allowed values with the selected one. GetEnum hands out a copy: changing Index
    /// changes the camera only when the copy is passed to SetEnum.
    /// </summary>
    public class NikonEnum
    {
        private readonly object[] values;

        internal NikonEnum(object[] values, int index)
        {
            this.values = values;
            Index = index;
        }

        public int Index { get; set; }

        public int Length
        {
            get { return values.Length; }
        }

        public object GetEnumValueByIndex(int index)
        {
            return values[index];
        }

        internal NikonEnum Copy()
        {
            return new NikonEnum(values, Index);
        }
    }

    /// <summary>
    /// A value between a minimum and a maximum. GetRange hands out a copy, as for NikonEnum.
    /// </summary>
    public class NikonRange
    {
        internal readonly double Min;
        internal readonly double Max;

        internal NikonRange(double min, double max, double value)
        {
            Min = min;
            Max = max;
            Value = value;
        }

        public double Value { get; set; }

        internal NikonRange Copy()
        {
            return new NikonRange(Min, Max, Value);
        }
    }

    public enum NikonImageType
    {
        Raw = 1,
        Jpeg = 5,
    }

    /// <summary>
    /// A captured photo, as ImageReady delivers it.
    /// </summary>
    public class NikonImage
    {
        internal NikonImage(NikonImageType type, byte[] buffer)
        {
            Type = type;
            Buffer = buffer;
        }

        public NikonImageType Type { get; private set; }

        public byte[] Buffer { get; private set; }
    }

    /// <summary>
    /// One live view frame.
    /// </summary>
    public class NikonLiveViewImage
    {
        internal NikonLiveViewImage(byte[] jpegBuffer)
        {
            JpegBuffer = jpegBuffer;
        }

        public byte[] JpegBuffer { get; private set; }
    }

    public class NikonException : Exception
    {
        public NikonException(string message)
            : this(message, eNkMAIDResult.kNkMAIDResult_UnexpectedError)
        {
        }

        public NikonException(string message, eNkMAIDResult errorCode)
            : base(message)
        {
            ErrorCode = errorCode;
        }

        public eNkMAIDResult ErrorCode { get; private set; }
    }
}
