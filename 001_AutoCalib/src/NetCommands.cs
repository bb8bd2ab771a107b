using System;
using System.IO;

/// <summary>
/// The command codes of the Vision Engine protocol. Each command is one U4 code followed by its
/// arguments; the reply, where there is one, is a U4 status (0 = ok), a str, a U4 count and that
/// many strs, or a chunk file. Screen, view and picture viewer commands go to CALVIEW,
/// calibration management and calibration data to CALUTIL.
/// </summary>
public enum NetCommandCode : uint
{
    // CALVIEW
    SET_VIEWCONFIG = 1,             // str name -> U4 status
    SWITCH_MODE = 2,                // U4 mode: 1 calibrated view, 4 calibration helper DIRECT
    SET_VIEWCONFIG_LEGACY = 3,      // str name, U4 stereo -> U4 status
    GET_CURRENT_VIEWCONFIG = 4,     // -> str name
    BLANK = 5,
    UNBLANK = 6,
    FREEZE = 7,
    UNFREEZE = 8,
    SWITCH_EYES = 9,
    SET_VIEWMODE = 10,              // U4 view mode 0..7
    GET_VIEWMODE = 11,              // -> U4 0 static, 1 dynamic
    PV_START = 12,
    PV_SET_PATH = 13,               // str path
    PV_FIRST = 14,
    PV_NEXT = 15,
    PV_PREV = 16,
    PV_LAST = 17,
    PV_SET_PARAMS = 18,             // F4 crop
    PV_RESET_PARAMS = 19,
    PV_ZOOM = 20,                   // F4 factor
    PV_POSITION = 21,               // V2F step
    PV_SLIDESHOW = 22,              // one slide on
    FLUSH = 23,
    SET_SCREEN_COLOR = 24,          // U4 color
    SHOW_FOCUS_GRID = 25,
    SET_PROJECTOR_PATTERN = 26,     // U4 projector, U4 pattern, U4 param, U4 color
    SHOW_ALL_PATTERNS = 27,
    SET_OFFSET = 28,                // U4 projector, V4F offsets left top right bottom
    GET_VIEWCONFIG = 29,            // str name -> chunk file
    SET_FRAMEBUFFER_LAYOUT = 30,    // chunk file
    SAVE_VIEWCONFIG = 31,           // chunk file
    SHUTDOWN = 32,

    // CALUTIL
    GET_CURRENT_CALIB = 40,         // -> str
    GET_ALL_CALIBS = 41,            // -> U4 count, count x str
    APPLY_CALIB = 42,               // str
    SET_DEFAULT_CALIB = 43,         // str
    DELETE_CALIB = 44,              // str
    RENAME_CALIB = 45,              // str old, str new -> U4 status
    START_AUTOCALIBRATION = 46,
    GET_CAMERA_FRAME = 47,          // -> directory holding one JPEG
    SEND_CALIBRATION_DATA = 48,     // named chunk file, directory of photos
    GET_CALIBRATION_STATUS = 49,    // -> U4 0 finished, 1 running, 2 failed
    SAVE_CALIBRATION = 50,          // str name -> U4 status
}

/// <summary>
/// The links NetConnections routes on; TCP_CONNECTION stands for both TCP links of the Vision
/// Engine (CALUTIL and CALVIEW).
/// </summary>
public enum ConnectionType
{
    CALUTIL,
    CALVIEW,
    NET2SERIAL,
    TCP_CONNECTION,
}

/// <summary>
/// Single-byte commands of the network-to-serial bridge.
/// </summary>
public enum N2SLegacyCommands : byte
{
    N2S_ARM_SHUTDOWN = 1,
}

/// <summary>
/// The Vision Engine commands. A link that is not connected is connected before a command goes
/// out, so commands work again once the Vision Engine is back.
/// </summary>
public class NetCommands
{
    public NetConnections connections;

    public NetCommands(string CV_IP, string CU_IP, string N2S_IP, string MAC, uint calutilPort, uint calviewPort, uint net2serialPort)
    {
        connections = new NetConnections(CV_IP, CU_IP, N2S_IP, MAC, calutilPort, calviewPort, net2serialPort);
    }

    /// <summary>
    /// Connects the link if needed and sends the command code.
    /// </summary>
    private bool command(ConnectionType link, NetCommandCode code)
    {
        if (!connections.send_U4(link, (uint)code))
        {
            // the link was closed or never opened: one new attempt
            connections.disconnect(link);
            if (!connections.connect(link, true) || !connections.send_U4(link, (uint)code))
            {
                connections.disconnect(link);
                return false;
            }
        }
        return true;
    }

    private bool view(NetCommandCode code)
    {
        return command(ConnectionType.CALVIEW, code);
    }

    private bool util(NetCommandCode code)
    {
        return command(ConnectionType.CALUTIL, code);
    }

    /// <summary>
    /// Reads a U4 status; a failed read gives UInt32.MaxValue, that is -1.
    /// </summary>
    private int status(ConnectionType link)
    {
        return (int)connections.read_U4(link);
    }

    public void disConnect()
    {
        connections.disconnect(ConnectionType.CALVIEW);
        connections.disconnect(ConnectionType.CALUTIL);
        connections.disconnect(ConnectionType.NET2SERIAL);
    }

    public void disConnect(ConnectionType connType)
    {
        if (connType == ConnectionType.TCP_CONNECTION)
        {
            connections.disconnect(ConnectionType.CALVIEW);
            connections.disconnect(ConnectionType.CALUTIL);
        }
        else
        {
            connections.disconnect(connType);
        }
    }

    #region view configurations

    public int setViewConfig(string name)
    {
        if (!view(NetCommandCode.SET_VIEWCONFIG) || !connections.send_str(ConnectionType.CALVIEW, name))
            return -1;
        return status(ConnectionType.CALVIEW);
    }

    public int setViewConfigLegacy(string name, int stereoflag)
    {
        if (!view(NetCommandCode.SET_VIEWCONFIG_LEGACY) || !connections.send_str(ConnectionType.CALVIEW, name)
            || !connections.send_U4(ConnectionType.CALVIEW, (uint)stereoflag))
            return -1;
        return status(ConnectionType.CALVIEW);
    }

    /// <summary>
    /// The name of the active view configuration; empty when unknown.
    /// </summary>
    public string getCurrentViewConfigName()
    {
        if (!view(NetCommandCode.GET_CURRENT_VIEWCONFIG))
            return String.Empty;
        return connections.read_str(ConnectionType.CALVIEW) ?? String.Empty;
    }

    public ChunkFile getViewConfig(string name)
    {
        if (!view(NetCommandCode.GET_VIEWCONFIG) || !connections.send_str(ConnectionType.CALVIEW, name))
            return null;
        return connections.read_ChunkFileNet(ConnectionType.CALVIEW);
    }

    public void setFramebufferLayout(ChunkFile chunkFile)
    {
        if (view(NetCommandCode.SET_FRAMEBUFFER_LAYOUT))
            connections.send_ChunkFileNet(ConnectionType.CALVIEW, chunkFile);
    }

    public void saveViewConfig(ChunkFile chunkFile)
    {
        if (view(NetCommandCode.SAVE_VIEWCONFIG))
            connections.send_ChunkFileNet(ConnectionType.CALVIEW, chunkFile);
    }

    public void setViewMode(uint viewMode)
    {
        if (view(NetCommandCode.SET_VIEWMODE))
            connections.send_U4(ConnectionType.CALVIEW, viewMode);
    }

    /// <summary>
    /// 0 static, 1 dynamic.
    /// </summary>
    public int getViewMode()
    {
        uint mode = view(NetCommandCode.GET_VIEWMODE) ? connections.read_U4(ConnectionType.CALVIEW) : 0;
        return mode == UInt32.MaxValue ? 0 : (int)mode;
    }

    #endregion view configurations

    #region screen

    public void blankScreen() { view(NetCommandCode.BLANK); }
    public void unblankScreen() { view(NetCommandCode.UNBLANK); }
    public void freeze() { view(NetCommandCode.FREEZE); }
    public void unfreeze() { view(NetCommandCode.UNFREEZE); }
    public void switchEyes() { view(NetCommandCode.SWITCH_EYES); }
    public void doCalviewFlush() { view(NetCommandCode.FLUSH); }
    public void showFocusGrid() { view(NetCommandCode.SHOW_FOCUS_GRID); }
    public void showAllCalibrationPatterns() { view(NetCommandCode.SHOW_ALL_PATTERNS); }
    public void shutdown() { view(NetCommandCode.SHUTDOWN); }

    private void switchMode(uint mode)
    {
        if (view(NetCommandCode.SWITCH_MODE))
            connections.send_U4(ConnectionType.CALVIEW, mode);
    }

    public void switchToCalibratedViewMode() { switchMode(1); }
    public void switchToCalibHelperDIRECTMode() { switchMode(4); }

    public void setScreenColor(uint color)
    {
        if (view(NetCommandCode.SET_SCREEN_COLOR))
            connections.send_U4(ConnectionType.CALVIEW, color);
    }

    public void setProjectorPattern(uint projector, uint pattern, uint param, uint color)
    {
        if (view(NetCommandCode.SET_PROJECTOR_PATTERN))
        {
            connections.send_U4(ConnectionType.CALVIEW, projector);
            connections.send_U4(ConnectionType.CALVIEW, pattern);
            connections.send_U4(ConnectionType.CALVIEW, param);
            connections.send_U4(ConnectionType.CALVIEW, color);
        }
    }

    public void setOffset(uint projector, double[] offsets)
    {
        if (view(NetCommandCode.SET_OFFSET))
        {
            connections.send_U4(ConnectionType.CALVIEW, projector);
            connections.send_V4F(ConnectionType.CALVIEW, offsets);
        }
    }

    #endregion screen

    #region picture viewer

    public void pictureViewerStart() { view(NetCommandCode.PV_START); }
    public void pictureViewerSelectFirstImage() { view(NetCommandCode.PV_FIRST); }
    public void pictureViewerSelectNextImage() { view(NetCommandCode.PV_NEXT); }
    public void pictureViewerSelectPrevImage() { view(NetCommandCode.PV_PREV); }
    public void pictureViewerSelectLastImage() { view(NetCommandCode.PV_LAST); }
    public void pictureViewerResetParams() { view(NetCommandCode.PV_RESET_PARAMS); }
    public void pictureViewerStartSlideshow() { view(NetCommandCode.PV_SLIDESHOW); }

    public void pictureViewerSetPath(string path)
    {
        if (view(NetCommandCode.PV_SET_PATH))
            connections.send_str(ConnectionType.CALVIEW, path);
    }

    public void pictureViewerSetParams(float crop)
    {
        if (view(NetCommandCode.PV_SET_PARAMS))
            connections.send_F4(ConnectionType.CALVIEW, crop);
    }

    public void pictureViewerSetZoom(float factor)
    {
        if (view(NetCommandCode.PV_ZOOM))
            connections.send_F4(ConnectionType.CALVIEW, factor);
    }

    public void pictureViewerSetPosition(float dx, float dy)
    {
        if (view(NetCommandCode.PV_POSITION))
            connections.send_V2F(ConnectionType.CALVIEW, new double[] { dx, dy });
    }

    #endregion picture viewer

    #region calibrations

    public string getCurrentCalibName()
    {
        if (!util(NetCommandCode.GET_CURRENT_CALIB))
            return String.Empty;
        return connections.read_str(ConnectionType.CALUTIL) ?? String.Empty;
    }

    public string[] getAllCalibNames()
    {
        uint count = util(NetCommandCode.GET_ALL_CALIBS) ? connections.read_U4(ConnectionType.CALUTIL) : 0;
        string[] names = new string[count == UInt32.MaxValue ? 0 : count];
        for (int i = 0; i < names.Length; i++)
        {
            names[i] = connections.read_str(ConnectionType.CALUTIL) ?? String.Empty;
        }
        return names;
    }

    private void calibCommand(NetCommandCode code, string name)
    {
        if (util(code))
            connections.send_str(ConnectionType.CALUTIL, name);
    }

    public void applyCalib(string name) { calibCommand(NetCommandCode.APPLY_CALIB, name); }
    public void setDefaultCalib(string name) { calibCommand(NetCommandCode.SET_DEFAULT_CALIB, name); }
    public void deleteCalib(string name) { calibCommand(NetCommandCode.DELETE_CALIB, name); }
    public void startAutoCalibration() { util(NetCommandCode.START_AUTOCALIBRATION); }

    public int renameCalib(string name, string newName)
    {
        if (!util(NetCommandCode.RENAME_CALIB) || !connections.send_str(ConnectionType.CALUTIL, name)
            || !connections.send_str(ConnectionType.CALUTIL, newName))
            return -1;
        return status(ConnectionType.CALUTIL);
    }

    /// <summary>
    /// Fetches the current frame of the Vision Engine's camera into the folder.
    /// </summary>
    public bool getCameraFrame(string directory)
    {
        return util(NetCommandCode.GET_CAMERA_FRAME) && connections.receive_Directory(ConnectionType.CALUTIL, directory);
    }

    /// <summary>
    /// Sends the settings, under the name of the settings file, and the folder of calibration
    /// photos; the Vision Engine starts the computation.
    /// </summary>
    public bool sendCalibrationData(ChunkFile chunkFile, string configFileName, string photodir)
    {
        return util(NetCommandCode.SEND_CALIBRATION_DATA)
            && connections.send_ChunkFile(ConnectionType.CALUTIL, chunkFile, Path.GetFileName(configFileName))
            && connections.send_Directory(ConnectionType.CALUTIL, photodir);
    }

    /// <summary>
    /// 0 finished, 1 running, 2 failed; -1 without reply.
    /// </summary>
    public int getCalibrationStatus()
    {
        if (!util(NetCommandCode.GET_CALIBRATION_STATUS))
            return -1;
        return status(ConnectionType.CALUTIL);
    }

    public int saveCalibration(string name)
    {
        if (!util(NetCommandCode.SAVE_CALIBRATION) || !connections.send_str(ConnectionType.CALUTIL, name))
            return -1;
        return status(ConnectionType.CALUTIL);
    }

    #endregion calibrations

    public void sendNet2SerialCommand(N2SLegacyCommands cmd)
    {
        connections.send_U1(ConnectionType.NET2SERIAL, (byte)cmd);
    }
}
