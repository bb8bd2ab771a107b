// Stand-in for the Canon EOS camera API (the EOSDigital wrapper of Canon's EDSDK), its SDK
// namespace: the error, event and property codes. Written from its only caller,
// GenericPhotoCaptureWindow in 001_AutoCalib, with only the members it uses.

namespace EOSDigital.SDK
{
    public enum ErrorCode
    {
        OK = 0,
    }

    public enum StateEventID
    {
        Shutdown = 0x301,
    }

    /// <summary>
    /// The camera properties the window sets or reads; SaveTo 2 sends the photos to the host.
    /// </summary>
    public enum PropertyID
    {
        SaveTo = 0x0B,
        ImageQuality = 0x100,
        ISO = 0x402,
        Av = 0x405,
        Tv = 0x406,
    }
}
