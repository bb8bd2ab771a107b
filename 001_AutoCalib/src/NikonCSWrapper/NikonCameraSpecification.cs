using System;

namespace NikonCSWrapper
{
    /// <summary>
    /// The colours the Vision Engine shows for the screen and the calibration patterns.
    /// </summary>
    public enum PatternColors : uint
    {
        Black = 0,
        White,
        Red,
        Green,
        Blue,
        Yellow,
        Magenta,
        Cyan,
        Gray128,
    }

    /// <summary>
    /// The table of supported cameras: their models and image sizes per capture mode (L, M, S).
    /// table is the handle of the chunk file it is read from (nikoncameras.cfg beside the
    /// program); Module1.getCameraCount, getCameraModel, getCameraIndex and getCameraResolution read it.
    /// </summary>
    public struct NikonCameraSpecification
    {
        public IntPtr table;
    }
}
