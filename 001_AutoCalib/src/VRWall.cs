using System;
using System.Reflection;
using NikonCSWrapper;

/// <summary>
/// The wall and its settings. The settings file is a chunk file: the options of its block
/// [config 0] carry the names of the fields below, and each [projector N] block holds a
/// projector. The program changes the toggles and the camera settings and writes the file back.
/// </summary>
public unsafe class VRWall
{
    #region settings

    // Vision Engine links
    public string CV_IP;
    public string CU_IP;
    public string N2S_IP;
    public uint calutilPort;
    public uint calviewPort;
    public uint net2serialPort;

    // power
    public int has_WoL;
    public string PPmac;
    public string WoL_IP;
    public uint WoL_Port;
    public uint has_ARM;

    // devices watched by ping
    public int has_WLAN;
    public string WLAN_AP_IP;
    public uint numProjs;
    public uint numProjectorIPs;
    public string[] projectorIPs;
    public int ping_interval;
    public int ping_timeout;
    public uint MaxFailCount;

    // presets: nine slots, the ninth is the picture viewer
    public string[] ViewConfigs;
    public int[] toggleStereo;
    public int[] toggleViewMode;
    public int forceViewModeSwitch;
    public double[] wall_res;

    // picture viewer
    public string pictureViewerPath2D;
    public string pictureViewerPath3D;
    public int pictureViewerIs3D;

    // calibration
    public string CalibPIN;
    public string currentDirectory;
    public string CamModel;
    public int CamCaptureMode;
    public int CamQualityMode;
    public uint[] CamResolution;
    public bool CamLog;
    public bool CamLegacyFocusMode;
    public string CamLogfile;

    public Projector[] projectors;

    #endregion settings

    #region state

    /// <summary>
    /// The settings the program runs on. A window that is handed only the Vision Engine's
    /// address (WebcamPreviewWindow) takes the links from here.
    /// </summary>
    public static VRWall loaded;

    public string configFileName;
    public ChunkFile chunkFile;
    public NetCommands netCommands;
    public sbyte* CV_IP_Chars;

    /// <summary>
    /// The saved toggles; a change that is only temporary (togglesAreTemp) is undone from them.
    /// </summary>
    public int[] tempToggleStereo;
    public int[] tempToggleViewMode;
    public int togglesAreTemp;
    public int selectedVC = -1;
    public int current_viewMode = -1;

    public bool PP_alive;
    public bool NET_alive;
    public bool Projectors_Alive;
    /// <summary>
    /// 0 off, 1 on, 2 booting.
    /// </summary>
    public int powerstate;
    public int standbyState;
    public int freezeState;
    public DateTime bootstarttime;

    #endregion state

    public VRWall(string configFileName)
    {
        this.configFileName = configFileName;
        chunkFile = new ChunkFile(configFileName);
        ChunkBlock config = chunkFile.getBlock("config", 0);
        foreach (FieldInfo field in typeof(VRWall).GetFields())
        {
            string value = null;
            if (field.DeclaringType != typeof(VRWall) || !config.getOption(field.Name, ref value))
                continue;
            string[] values = value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
            if (type == typeof(string))
            {
                field.SetValue(this, field.FieldType.IsArray ? (object)values : value);
                continue;
            }
            Array parsed = Array.CreateInstance(type, values.Length);
            for (int i = 0; i < values.Length; i++)
            {
                parsed.SetValue(type == typeof(bool) ? (object)(values[i] != "0")
                    : Convert.ChangeType(values[i], type, System.Globalization.CultureInfo.InvariantCulture), i);
            }
            field.SetValue(this, field.FieldType.IsArray ? parsed : parsed.GetValue(0));
        }
        // the photo folders are built under it with backslashes, which Mono maps alike only on a full path
        currentDirectory = System.IO.Path.GetFullPath(currentDirectory);

        // presets not in the file stay empty
        Array.Resize(ref ViewConfigs, 9);
        for (int i = 0; i < ViewConfigs.Length; i++)
        {
            ViewConfigs[i] = ViewConfigs[i] ?? String.Empty;
        }
        tempToggleStereo = (int[])toggleStereo.Clone();
        tempToggleViewMode = (int[])toggleViewMode.Clone();

        projectors = new Projector[numProjs];
        for (uint i = 0; i < numProjs; i++)
        {
            ChunkBlock block = chunkFile.getBlock("projector", i);
            projectors[i] = new Projector();
            projectors[i].set_ID(i);
            block.getOption("orientation", ref projectors[i].orientation);
            block.getOption("offset", ref projectors[i].offset);
            block.getOption("resolution", ref projectors[i].resolution);
            block.getOption("colors", ref projectors[i].colors);
        }

        CV_IP_Chars = Module1.SystemStringToCharString(CV_IP);
        netCommands = new NetCommands(CV_IP, CU_IP, N2S_IP, PPmac, calutilPort, calviewPort, net2serialPort);
        loaded = this;
    }

    /// <summary>
    /// Writes a field back into the config block; saveToCRChunkFile stores it.
    /// </summary>
    public void updateSetting(string name, string value)
    {
        ChunkBlock config = chunkFile.getBlock("config", 0);
        if (!config.setOption(name, value))
            config.addOption(name, value, 0);
    }

    public void updateViewConfigToggle()
    {
        updateSetting("toggleViewMode", String.Join(" ", toggleViewMode));
        toggleViewMode.CopyTo(tempToggleViewMode, 0);
    }

    public void updateStereoToggle()
    {
        updateSetting("toggleStereo", String.Join(" ", toggleStereo));
        toggleStereo.CopyTo(tempToggleStereo, 0);
    }

    #region wall commands

    public void setScreenColor(PatternColors color)
    {
        netCommands.setScreenColor((uint)color);
    }

    public void showFocusGrid()
    {
        netCommands.showFocusGrid();
    }

    /// <summary>
    /// Shows a pattern on one projector: 1 and 2 the two calibration patterns, 3 the
    /// identification of the projector.
    /// </summary>
    public void setSingleProjectorPatternNet(int projector, uint pattern, uint param, PatternColors color)
    {
        netCommands.setProjectorPattern((uint)projector, pattern, param, (uint)color);
    }

    public void showAllCalibrationPatternsNet()
    {
        netCommands.showAllCalibrationPatterns();
    }

    /// <summary>
    /// Moves one border of a projector's image by delta pixels; side 0 left, 1 top, 2 right,
    /// 3 bottom.
    /// </summary>
    public void setOffsetNet(uint projector, int side, int delta)
    {
        uint[] offset = projectors[projector].offset;
        offset[side] = (uint)Math.Max(0, (int)offset[side] + delta);
        ChunkBlock block = chunkFile.getBlock("projector", projector);
        if (!block.setOption("offset", offset))
            block.addOption("offset", offset, 0);
        netCommands.setOffset(projector, Array.ConvertAll(offset, o => (double)o));
    }

    /// <summary>
    /// Stores the wall corners found in the photo (x,y of top left, top right, bottom right,
    /// bottom left) in the [alignment 0] block that goes to the Vision Engine with the
    /// calibration data.
    /// </summary>
    public void updateAlignmentBlock(double[] corners)
    {
        ChunkBlock block = chunkFile.getBlock("alignment", 0);
        if (block == null)
        {
            block = new ChunkBlock("alignment", 0);
            chunkFile.addBlock(block);
        }
        if (!block.setOption("corners", corners))
            block.addOption("corners", corners, 0);
    }

    #endregion wall commands
}
