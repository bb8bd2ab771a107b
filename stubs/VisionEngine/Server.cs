// Stand-in for the Vision Engine render server that drives the projectors: this project's own
// plain replacement, not a rebuild of it. It listens on 127.0.0.1 on the calview, calutil and
// net2serial TCP ports and the WoL_Port UDP port of a settings file, keeps the state the commands
// change, answers every query from that state and prints one line per command. Loading a view
// config or starting the picture viewer shows the eyes unswapped; SWITCH_EYES toggles from there.
// The command codes are those of the table at the top of 001_AutoCalib/src/NetCommands.cs; the
// wire primitives (all little-endian) those of 001_AutoCalib/src/SimpleNetConnection.cs.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace VisionEngine
{
    /// <summary>
    /// The stand-in server. Usable in-process: new Server(settings, data), Start(), read Lines, Stop().
    /// </summary>
    public class Server
    {
        // the same numbers as NetCommandCode in 001_AutoCalib/src/NetCommands.cs
        private enum Code : uint
        {
            SET_VIEWCONFIG = 1, SWITCH_MODE = 2, SET_VIEWCONFIG_LEGACY = 3, GET_CURRENT_VIEWCONFIG = 4,
            BLANK = 5, UNBLANK = 6, FREEZE = 7, UNFREEZE = 8, SWITCH_EYES = 9, SET_VIEWMODE = 10,
            GET_VIEWMODE = 11, PV_START = 12, PV_SET_PATH = 13, PV_FIRST = 14, PV_NEXT = 15, PV_PREV = 16,
            PV_LAST = 17, PV_SET_PARAMS = 18, PV_RESET_PARAMS = 19, PV_ZOOM = 20, PV_POSITION = 21,
            PV_SLIDESHOW = 22, FLUSH = 23, SET_SCREEN_COLOR = 24, SHOW_FOCUS_GRID = 25,
            SET_PROJECTOR_PATTERN = 26, SHOW_ALL_PATTERNS = 27, SET_OFFSET = 28, GET_VIEWCONFIG = 29,
            SET_FRAMEBUFFER_LAYOUT = 30, SAVE_VIEWCONFIG = 31, SHUTDOWN = 32,

            GET_CURRENT_CALIB = 40, GET_ALL_CALIBS = 41, APPLY_CALIB = 42, SET_DEFAULT_CALIB = 43,
            DELETE_CALIB = 44, RENAME_CALIB = 45, START_AUTOCALIBRATION = 46, GET_CAMERA_FRAME = 47,
            SEND_CALIBRATION_DATA = 48, GET_CALIBRATION_STATUS = 49, SAVE_CALIBRATION = 50,
        }

        private const byte N2S_ARM_SHUTDOWN = 1;

        private static readonly string[] ColorNames = { "Black", "White", "Red", "Green", "Blue", "Yellow", "Magenta", "Cyan", "Gray128" };
        private static readonly string[] ViewModeNames = { "3D static", "3D dynamic", "2D static quality", "2D dynamic quality",
            "3D static motion", "2D static motion", "2D dynamic motion", "full screen" };
        private static readonly string FileHeader = "# Stand-in data for the Vision Engine render server (stubs/VisionEngine), written by it.\n";

        /// <summary>The data folder shipped beside VisionEngine.exe (bin/.../data).</summary>
        public static string DefaultDataFolder
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "data"); }
        }

        public string SettingsFile { get; private set; }
        public string DataFolder { get; private set; }
        /// <summary>The ports listened on (the settings' ports; the actual ones once started, if a setting is 0).</summary>
        public int CalviewPort { get; private set; }
        public int CalutilPort { get; private set; }
        public int Net2SerialPort { get; private set; }
        /// <summary>-1 when the settings have no WoL_Port.</summary>
        public int WoLPort { get; private set; }

        private readonly object sync = new object();
        private readonly List<string> lines = new List<string>();
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private TcpListener calviewListener, calutilListener, net2serialListener;
        private UdpClient wolSocket;
        private volatile bool running;

        // ---- state (under sync) ----
        private string currentViewConfig = "";
        private uint legacyStereo;
        private uint viewMode;
        private uint switchMode;
        private bool eyesSwapped, frozen, blanked;
        private bool pvOn;
        private string pvPath = "";
        private string[] pvFiles = new string[0];
        private int pvIndex = -1;
        private float pvZoom = 1, pvX, pvY, pvCrop;
        private string screen = "calibrated view";
        private readonly SortedDictionary<uint, string> projectorPatterns = new SortedDictionary<uint, string>();
        private readonly SortedDictionary<uint, float[]> offsets = new SortedDictionary<uint, float[]>();
        private string layout = "";
        private int flushes, shutdowns, armShutdowns, wakeUps;
        private string appliedCalib = "";
        private string cameraFolder;
        private int cameraIndex;
        private bool pending;
        private int pendingPhotos, pendingNumProjs;

        public Server(string settingsFile, string dataFolder)
        {
            SettingsFile = Path.GetFullPath(settingsFile);
            DataFolder = Path.GetFullPath(dataFolder ?? DefaultDataFolder);
            ChunkBlock config = ChunkText.Find(ChunkText.Parse(File.ReadAllText(SettingsFile)), "config", 0);
            if (config == null)
                throw new InvalidDataException("no [config 0] block in " + SettingsFile);
            CalviewPort = Port(config, "calviewPort");
            CalutilPort = Port(config, "calutilPort");
            Net2SerialPort = Port(config, "net2serialPort");
            WoLPort = config.Get("WoL_Port") == null ? -1 : Port(config, "WoL_Port");
        }

        private static int Port(ChunkBlock config, string name)
        {
            int port;
            if (!Int32.TryParse(config.Get(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out port))
                throw new InvalidDataException("no port " + name + " in [config 0] of the settings");
            return port;
        }

        private string ViewConfigDir { get { return Path.Combine(DataFolder, "viewconfigs"); } }
        private string CalibDir { get { return Path.Combine(DataFolder, "calibrations"); } }
        private string CalibStateFile { get { return Path.Combine(DataFolder, "calibrations.cfg"); } }
        private string PendingDir { get { return Path.Combine(DataFolder, "pending"); } }

        public void Start()
        {
            lock (sync)
            {
                Directory.CreateDirectory(ViewConfigDir);
                Directory.CreateDirectory(CalibDir);
                if (Directory.Exists(PendingDir))
                    Directory.Delete(PendingDir, true);
                appliedCalib = DefaultCalib();
            }
            running = true;
            calviewListener = Listen(CalviewPort, "CALVIEW");
            CalviewPort = ((IPEndPoint)calviewListener.LocalEndpoint).Port;
            calutilListener = Listen(CalutilPort, "CALUTIL");
            CalutilPort = ((IPEndPoint)calutilListener.LocalEndpoint).Port;
            net2serialListener = Listen(Net2SerialPort, "NET2SERIAL");
            Net2SerialPort = ((IPEndPoint)net2serialListener.LocalEndpoint).Port;
            if (WoLPort >= 0)
            {
                wolSocket = new UdpClient(new IPEndPoint(IPAddress.Loopback, WoLPort));
                WoLPort = ((IPEndPoint)wolSocket.Client.LocalEndPoint).Port;
                new Thread(ReceiveWoL) { IsBackground = true, Name = "WOL" }.Start();
            }
            lock (sync)
            {
                Print(String.Format("VisionEngine stand-in on 127.0.0.1: calview {0}, calutil {1}, net2serial {2}, WoL udp {3}; data {4}",
                    CalviewPort, CalutilPort, Net2SerialPort, WoLPort, DataFolder));
                Print("view configs: " + String.Join(" ", ViewConfigNames().Select(n => IsLegacy(ViewConfigText(n)) ? n + "(legacy)" : n)));
                Print("calibrations: " + String.Join(" ", CalibNames()) + "; default and applied " + Show(appliedCalib));
            }
        }

        public void Stop()
        {
            running = false;
            foreach (TcpListener l in new[] { calviewListener, calutilListener, net2serialListener })
            {
                if (l != null)
                    l.Stop();
            }
            if (wolSocket != null)
                wolSocket.Close();
            lock (clients)
            {
                foreach (TcpClient c in clients)
                    c.Close();
                clients.Clear();
            }
            lock (sync)
                Print("VisionEngine stand-in stopped");
        }

        /// <summary>A copy of the lines printed so far (thread-safe).</summary>
        public string[] Lines
        {
            get { lock (lines) return lines.ToArray(); }
        }

        /// <summary>Waits until a printed line contains the text; false after the timeout.</summary>
        public bool WaitForLine(string text, int timeoutMilliseconds)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(timeoutMilliseconds);
            lock (lines)
            {
                while (!lines.Any(l => l.Contains(text)))
                {
                    int left = (int)(end - DateTime.UtcNow).TotalMilliseconds;
                    if (left <= 0)
                        return false;
                    Monitor.Wait(lines, left);
                }
                return true;
            }
        }

        /// <summary>The kept state, one "name value" line per item (thread-safe snapshot).</summary>
        public string State
        {
            get
            {
                lock (sync)
                {
                    var s = new StringBuilder();
                    s.AppendFormat("viewconfig {0}\n", Show(currentViewConfig));
                    s.AppendFormat("viewconfigs {0}\n", String.Join(" ", ViewConfigNames()));
                    s.AppendFormat("legacy_stereo {0}\n", legacyStereo);
                    s.AppendFormat("viewmode {0}\n", viewMode);
                    s.AppendFormat("switch_mode {0}\n", switchMode);
                    s.AppendFormat("eyes_swapped {0}\nfrozen {1}\nblanked {2}\n", eyesSwapped ? 1 : 0, frozen ? 1 : 0, blanked ? 1 : 0);
                    s.AppendFormat("pv_on {0}\npv_path {1}\npv_image {2}\npv_params {3}\n", pvOn ? 1 : 0, Show(pvPath), PvImage(), PvParams());
                    s.AppendFormat("screen {0}\n", screen);
                    foreach (var p in projectorPatterns)
                        s.AppendFormat("pattern {0} {1}\n", p.Key, p.Value);
                    foreach (var o in offsets)
                        s.AppendFormat("offset {0} {1}\n", o.Key, String.Join(" ", o.Value.Select(F)));
                    s.AppendFormat("layout {0}\n", String.Join(" | ", layout.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Length > 0)));
                    s.AppendFormat("flushes {0}\nshutdowns {1}\narm_shutdowns {2}\nwake_ups {3}\n", flushes, shutdowns, armShutdowns, wakeUps);
                    s.AppendFormat("calibrations {0}\ndefault_calib {1}\napplied_calib {2}\n", String.Join(" ", CalibNames()), Show(DefaultCalib()), Show(appliedCalib));
                    s.AppendFormat("pending {0}\n", pending ? String.Format("{0} photos, numProjs {1}", pendingPhotos, pendingNumProjs) : "none");
                    return s.ToString();
                }
            }
        }

        private void Print(string line)
        {
            lock (lines)
            {
                lines.Add(line);
                Monitor.PulseAll(lines);
            }
            Console.WriteLine(line);
        }

        // ---------------------------------------------------------------- connections

        private TcpListener Listen(int port, string link)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() => Accept(listener, link)) { IsBackground = true, Name = link + " accept" }.Start();
            return listener;
        }

        private void Accept(TcpListener listener, string link)
        {
            while (running)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                lock (clients)
                    clients.Add(client);
                new Thread(() => Serve(client, link)) { IsBackground = true, Name = link }.Start();
            }
        }

        private void Serve(TcpClient client, string link)
        {
            try
            {
                client.NoDelay = true;
                NetworkStream stream = client.GetStream();
                var r = new BinaryReader(stream);
                var w = new BinaryWriter(stream);
                if (link == "NET2SERIAL")
                {
                    int b;
                    while ((b = stream.ReadByte()) >= 0 && Net2Serial((byte)b))
                    {
                    }
                    if (b < 0)
                        Closed(link);
                    return;
                }
                while (true)
                {
                    uint code;
                    try
                    {
                        code = r.ReadUInt32();
                    }
                    catch (EndOfStreamException)
                    {
                        Closed(link); // the client closed the link between commands
                        return;
                    }
                    bool known = link == "CALVIEW" ? Calview((Code)code, r, w) : Calutil((Code)code, r, w);
                    w.Flush();
                    if (!known)
                    {
                        lock (sync)
                            Print(String.Format("{0} unknown code {1}, connection closed", link, code));
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                if (running)
                {
                    lock (sync)
                        Print(String.Format("{0} link lost: {1}", link, e is EndOfStreamException ? "closed in the middle of a command" : e.Message));
                }
            }
            finally
            {
                client.Close();
                lock (clients)
                    clients.Remove(client);
            }
        }

        private void Closed(string link)
        {
            if (running)
            {
                lock (sync)
                    Print(link + " link closed by the client");
            }
        }

        private void ReceiveWoL()
        {
            while (running)
            {
                byte[] packet;
                try
                {
                    IPEndPoint from = null;
                    packet = wolSocket.Receive(ref from);
                }
                catch (Exception)
                {
                    return;
                }
                string mac = MagicPacketMac(packet);
                lock (sync)
                {
                    if (mac == null)
                    {
                        Print(String.Format("WOL packet of {0} bytes is not a magic packet", packet.Length));
                    }
                    else
                    {
                        wakeUps++;
                        Print(String.Format("WOL magic packet for {0} -> power on ({1})", mac, wakeUps));
                    }
                }
            }
        }

        /// <summary>6 x 0xFF, then the same 6-byte MAC 16 times; null otherwise.</summary>
        private static string MagicPacketMac(byte[] p)
        {
            if (p.Length < 102 || p.Take(6).Any(b => b != 0xFF))
                return null;
            for (int i = 0; i < 16 * 6; i++)
            {
                if (p[6 + i] != p[6 + i % 6])
                    return null;
            }
            return String.Join(":", p.Skip(6).Take(6).Select(b => b.ToString("x2")));
        }

        // ---------------------------------------------------------------- wire primitives

        private static string ReadStr(BinaryReader r)
        {
            return Encoding.UTF8.GetString(ReadBytes(r, r.ReadUInt32()));
        }

        private static byte[] ReadBytes(BinaryReader r, uint count)
        {
            byte[] data = r.ReadBytes(checked((int)count));
            if (data.Length != count)
                throw new EndOfStreamException();
            return data;
        }

        private static void WriteStr(BinaryWriter w, string s)
        {
            byte[] data = Encoding.UTF8.GetBytes(s);
            w.Write((uint)data.Length);
            w.Write(data);
        }

        private static string F(float f)
        {
            return f.ToString("G6", CultureInfo.InvariantCulture);
        }

        private static string Show(string s)
        {
            return s.Length == 0 ? "\"\"" : s;
        }

        private static string Color(uint c)
        {
            return c < ColorNames.Length ? c + " (" + ColorNames[c] + ")" : c + " (unknown colour)";
        }

        /// <summary>A name usable as a file or folder name of the data folder.</summary>
        private static bool ValidName(string name)
        {
            return name.Length > 0 && name != "." && name != ".." && name.IndexOfAny(new[] { '/', '\\', ':', '\0' }) < 0
                && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        // ---------------------------------------------------------------- CALVIEW

        /// <summary>Handles one command; false for an unknown code.</summary>
        private bool Calview(Code code, BinaryReader r, BinaryWriter w)
        {
            switch (code)
            {
                case Code.SET_VIEWCONFIG:
                {
                    string name = ReadStr(r);
                    uint status;
                    lock (sync)
                    {
                        string text = ViewConfigText(name);
                        status = text != null && !IsLegacy(text) ? 0u : 1u;
                        if (status == 0)
                        {
                            currentViewConfig = name;
                            pvOn = eyesSwapped = false;
                        }
                        Print(String.Format("CALVIEW SET_VIEWCONFIG {0} -> {1} (current {2})", Show(name), status, Show(currentViewConfig)));
                    }
                    w.Write(status);
                    return true;
                }
                case Code.SET_VIEWCONFIG_LEGACY:
                {
                    string name = ReadStr(r);
                    uint stereo = r.ReadUInt32();
                    uint status;
                    lock (sync)
                    {
                        string text = ViewConfigText(name);
                        status = text != null && IsLegacy(text) ? 0u : 1u;
                        if (status == 0)
                        {
                            currentViewConfig = name;
                            legacyStereo = stereo;
                            pvOn = eyesSwapped = false;
                        }
                        Print(String.Format("CALVIEW SET_VIEWCONFIG_LEGACY {0} stereo {1} -> {2} (current {3})", Show(name), stereo, status, Show(currentViewConfig)));
                    }
                    w.Write(status);
                    return true;
                }
                case Code.GET_CURRENT_VIEWCONFIG:
                {
                    string name;
                    lock (sync)
                    {
                        name = currentViewConfig;
                        Print("CALVIEW GET_CURRENT_VIEWCONFIG -> " + Show(name));
                    }
                    WriteStr(w, name);
                    return true;
                }
                case Code.GET_VIEWCONFIG:
                {
                    string name = ReadStr(r);
                    string text;
                    lock (sync)
                    {
                        text = ViewConfigText(name);
                        Print(String.Format("CALVIEW GET_VIEWCONFIG {0} -> {1}", Show(name),
                            text == null ? "unknown, empty chunk file" : Encoding.UTF8.GetByteCount(text) + " bytes"));
                    }
                    WriteStr(w, text ?? "");
                    return true;
                }
                case Code.SET_FRAMEBUFFER_LAYOUT:
                {
                    string text = ReadStr(r);
                    lock (sync)
                    {
                        layout = text;
                        List<ChunkBlock> blocks = ChunkText.Parse(text);
                        ChunkBlock calview = ChunkText.Find(blocks, "calview");
                        var fbs = blocks.Where(b => b.Type == "framebuffer").Select(b => String.Format(
                            "framebuffer {0} clipspace {1} border {2} border_color {3}", b.Id, b.Get("clipspace"), b.Get("border"), b.Get("border_color")));
                        Print(String.Format("CALVIEW SET_FRAMEBUFFER_LAYOUT {0}-> {1}",
                            calview != null && calview.Get("name") != null ? calview.Get("name") + " " : "",
                            fbs.Any() ? String.Join("; ", fbs) : "no framebuffer blocks"));
                    }
                    return true;
                }
                case Code.SAVE_VIEWCONFIG:
                {
                    string text = Body(ReadStr(r));
                    lock (sync)
                    {
                        ChunkBlock calview = ChunkText.Find(ChunkText.Parse(text), "calview");
                        string name = calview == null ? null : calview.Get("name");
                        if (name == null || !ValidName(name))
                        {
                            Print(String.Format("CALVIEW SAVE_VIEWCONFIG -> refused: {0}", calview == null ? "no calview block" : "no usable name " + Show(name ?? "")));
                        }
                        else
                        {
                            File.WriteAllText(Path.Combine(ViewConfigDir, name + ".cfg"), FileHeader + text);
                            Print(String.Format("CALVIEW SAVE_VIEWCONFIG {0} -> saved viewconfigs/{0}.cfg: {1}", name,
                                String.Join(" | ", text.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Length > 0))));
                        }
                    }
                    return true;
                }
                case Code.SET_VIEWMODE:
                {
                    uint mode = r.ReadUInt32();
                    lock (sync)
                    {
                        viewMode = mode;
                        Print(String.Format("CALVIEW SET_VIEWMODE {0} ({1})", mode, mode < ViewModeNames.Length ? ViewModeNames[mode] : "unknown"));
                    }
                    return true;
                }
                case Code.GET_VIEWMODE:
                {
                    uint dynamic;
                    lock (sync)
                    {
                        dynamic = viewMode == 1 || viewMode == 3 || viewMode == 6 ? 1u : 0u;
                        Print(String.Format("CALVIEW GET_VIEWMODE -> {0} ({1}, view mode {2})", dynamic, dynamic == 1 ? "dynamic" : "static", viewMode));
                    }
                    w.Write(dynamic);
                    return true;
                }
                case Code.SWITCH_MODE:
                {
                    uint mode = r.ReadUInt32();
                    lock (sync)
                    {
                        switchMode = mode;
                        screen = mode == 1 ? "calibrated view" : mode == 4 ? "calibration helper DIRECT" : "mode " + mode;
                        Print(String.Format("CALVIEW SWITCH_MODE {0} ({1})", mode, mode == 1 || mode == 4 ? screen : "unknown mode"));
                    }
                    return true;
                }
                case Code.BLANK:
                case Code.UNBLANK:
                    lock (sync)
                    {
                        blanked = code == Code.BLANK;
                        Print(String.Format("CALVIEW {0} -> {1}", code, blanked ? "blanked" : "not blanked"));
                    }
                    return true;
                case Code.FREEZE:
                case Code.UNFREEZE:
                    lock (sync)
                    {
                        frozen = code == Code.FREEZE;
                        Print(String.Format("CALVIEW {0} -> {1}", code, frozen ? "frozen" : "not frozen"));
                    }
                    return true;
                case Code.SWITCH_EYES:
                    lock (sync)
                    {
                        eyesSwapped = !eyesSwapped;
                        Print("CALVIEW SWITCH_EYES -> eyes " + (eyesSwapped ? "swapped" : "normal"));
                    }
                    return true;
                case Code.FLUSH:
                    lock (sync)
                    {
                        flushes++;
                        Print(String.Format("CALVIEW FLUSH -> flush {0}", flushes));
                    }
                    return true;
                case Code.SHUTDOWN:
                    lock (sync)
                    {
                        // Unlike a shutdown of the real server, this only counts the request and
                        // goes on serving.
                        shutdowns++;
                        Print(String.Format("CALVIEW SHUTDOWN -> shutdown {0} requested (the stand-in keeps running)", shutdowns));
                    }
                    return true;
                case Code.SET_SCREEN_COLOR:
                {
                    uint color = r.ReadUInt32();
                    lock (sync)
                    {
                        projectorPatterns.Clear();
                        screen = "colour " + Color(color);
                        Print("CALVIEW SET_SCREEN_COLOR " + Color(color));
                    }
                    return true;
                }
                case Code.SHOW_FOCUS_GRID:
                    lock (sync)
                    {
                        projectorPatterns.Clear();
                        screen = "focus grid";
                        Print("CALVIEW SHOW_FOCUS_GRID -> focus grid");
                    }
                    return true;
                case Code.SET_PROJECTOR_PATTERN:
                {
                    uint projector = r.ReadUInt32(), pattern = r.ReadUInt32(), param = r.ReadUInt32(), color = r.ReadUInt32();
                    lock (sync)
                    {
                        projectorPatterns[projector] = String.Format("pattern {0} param {1} colour {2}", pattern, param, Color(color));
                        screen = "projector patterns";
                        Print(String.Format("CALVIEW SET_PROJECTOR_PATTERN projector {0} {1} -> patterns on projectors {2}",
                            projector, projectorPatterns[projector], String.Join(" ", projectorPatterns.Keys)));
                    }
                    return true;
                }
                case Code.SHOW_ALL_PATTERNS:
                    lock (sync)
                    {
                        projectorPatterns.Clear();
                        screen = "all calibration patterns";
                        Print("CALVIEW SHOW_ALL_PATTERNS -> all calibration patterns");
                    }
                    return true;
                case Code.SET_OFFSET:
                {
                    uint projector = r.ReadUInt32();
                    float[] o = { r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle() };
                    lock (sync)
                    {
                        offsets[projector] = o;
                        Print(String.Format("CALVIEW SET_OFFSET projector {0} left {1} top {2} right {3} bottom {4}", projector, F(o[0]), F(o[1]), F(o[2]), F(o[3])));
                    }
                    return true;
                }
                default:
                    return PictureViewer(code, r);
            }
        }

        private bool PictureViewer(Code code, BinaryReader r)
        {
            switch (code)
            {
                case Code.PV_START:
                    lock (sync)
                    {
                        pvOn = true;
                        eyesSwapped = false;
                        Print("CALVIEW PV_START -> picture viewer on, path " + Show(pvPath) + ", " + PvImage());
                    }
                    return true;
                case Code.PV_SET_PATH:
                {
                    string path = ReadStr(r);
                    lock (sync)
                    {
                        pvPath = path;
                        string dir = path.Replace('\\', Path.DirectorySeparatorChar);
                        pvFiles = dir.Length > 0 && Directory.Exists(dir)
                            ? Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray()
                            : new string[0];
                        pvIndex = pvFiles.Length > 0 ? 0 : -1;
                        Print(String.Format("CALVIEW PV_SET_PATH {0} -> {1} files, {2}", Show(path), pvFiles.Length, PvImage()));
                    }
                    return true;
                }
                case Code.PV_FIRST:
                case Code.PV_NEXT:
                case Code.PV_PREV:
                case Code.PV_LAST:
                case Code.PV_SLIDESHOW:
                    lock (sync)
                    {
                        int n = pvFiles.Length;
                        if (n > 0)
                        {
                            pvIndex = code == Code.PV_FIRST ? 0
                                : code == Code.PV_LAST ? n - 1
                                : code == Code.PV_PREV ? (pvIndex - 1 + n) % n
                                : (pvIndex + 1) % n; // next and one slideshow step
                        }
                        Print(String.Format("CALVIEW {0} -> {1}", code, PvImage()));
                    }
                    return true;
                case Code.PV_SET_PARAMS:
                {
                    float crop = r.ReadSingle();
                    lock (sync)
                    {
                        pvCrop = crop;
                        Print(String.Format("CALVIEW PV_SET_PARAMS crop {0} -> {1}", F(crop), PvParams()));
                    }
                    return true;
                }
                case Code.PV_RESET_PARAMS:
                    lock (sync)
                    {
                        pvZoom = 1;
                        pvX = pvY = 0;
                        pvCrop = 0;
                        Print("CALVIEW PV_RESET_PARAMS -> " + PvParams());
                    }
                    return true;
                case Code.PV_ZOOM:
                {
                    float factor = r.ReadSingle();
                    lock (sync)
                    {
                        pvZoom *= factor;
                        Print(String.Format("CALVIEW PV_ZOOM {0} -> {1}", F(factor), PvParams()));
                    }
                    return true;
                }
                case Code.PV_POSITION:
                {
                    float dx = r.ReadSingle(), dy = r.ReadSingle();
                    lock (sync)
                    {
                        pvX += dx;
                        pvY += dy;
                        Print(String.Format("CALVIEW PV_POSITION {0} {1} -> {2}", F(dx), F(dy), PvParams()));
                    }
                    return true;
                }
                default:
                    return false;
            }
        }

        private string PvImage()
        {
            return pvIndex < 0 ? "no image" : String.Format("image {0}/{1} {2}", pvIndex + 1, pvFiles.Length, pvFiles[pvIndex]);
        }

        private string PvParams()
        {
            return String.Format("zoom {0} position {1} {2} crop {3}", F(pvZoom), F(pvX), F(pvY), F(pvCrop));
        }

        // ---------------------------------------------------------------- view configurations (under sync)

        private string ViewConfigFile(string name)
        {
            return Path.Combine(ViewConfigDir, name + ".cfg");
        }

        /// <summary>The text of the named view configuration; null when there is none.</summary>
        private string ViewConfigText(string name)
        {
            return ValidName(name) && File.Exists(ViewConfigFile(name)) ? Body(File.ReadAllText(ViewConfigFile(name))) : null;
        }

        /// <summary>The chunk file text from its first block header on (drops the comment lines above it).</summary>
        private static string Body(string text)
        {
            int start = text.StartsWith("[") ? 0 : text.IndexOf("\n[");
            return start < 0 ? "" : text.Substring(start == 0 ? 0 : start + 1);
        }

        private static bool IsLegacy(string text)
        {
            ChunkBlock calview = ChunkText.Find(ChunkText.Parse(text), "calview");
            return calview != null && (calview.Get("legacy") ?? "").Trim() == "1";
        }

        private IEnumerable<string> ViewConfigNames()
        {
            return Directory.GetFiles(ViewConfigDir, "*.cfg").Select(Path.GetFileNameWithoutExtension).OrderBy(n => n, StringComparer.Ordinal);
        }

        // ---------------------------------------------------------------- CALUTIL

        private bool Calutil(Code code, BinaryReader r, BinaryWriter w)
        {
            switch (code)
            {
                case Code.GET_CURRENT_CALIB:
                {
                    string name;
                    lock (sync)
                    {
                        name = DefaultCalib();
                        Print("CALUTIL GET_CURRENT_CALIB -> " + Show(name));
                    }
                    WriteStr(w, name);
                    return true;
                }
                case Code.GET_ALL_CALIBS:
                {
                    string[] names;
                    lock (sync)
                    {
                        names = CalibNames();
                        Print(String.Format("CALUTIL GET_ALL_CALIBS -> {0}: {1}", names.Length, String.Join(" ", names)));
                    }
                    w.Write((uint)names.Length);
                    foreach (string n in names)
                        WriteStr(w, n);
                    return true;
                }
                case Code.APPLY_CALIB:
                {
                    string name = ReadStr(r);
                    lock (sync)
                    {
                        bool known = CalibExists(name);
                        if (known)
                            appliedCalib = name;
                        Print(String.Format("CALUTIL APPLY_CALIB {0} -> {1}applied {2}", Show(name), known ? "" : "unknown, ", Show(appliedCalib)));
                    }
                    return true;
                }
                case Code.SET_DEFAULT_CALIB:
                {
                    string name = ReadStr(r);
                    lock (sync)
                    {
                        bool known = CalibExists(name);
                        if (known)
                            WriteDefaultCalib(name);
                        Print(String.Format("CALUTIL SET_DEFAULT_CALIB {0} -> {1}default {2}", Show(name), known ? "" : "unknown, ", Show(DefaultCalib())));
                    }
                    return true;
                }
                case Code.DELETE_CALIB:
                {
                    string name = ReadStr(r);
                    lock (sync)
                    {
                        string result;
                        if (!CalibExists(name))
                            result = "refused: unknown";
                        else if (name == DefaultCalib())
                            result = "refused: it is the default";
                        else
                        {
                            Directory.Delete(Path.Combine(CalibDir, name), true);
                            if (appliedCalib == name)
                                appliedCalib = DefaultCalib();
                            result = "deleted, applied " + Show(appliedCalib);
                        }
                        Print(String.Format("CALUTIL DELETE_CALIB {0} -> {1}; calibrations: {2}", Show(name), result, String.Join(" ", CalibNames())));
                    }
                    return true;
                }
                case Code.RENAME_CALIB:
                {
                    string name = ReadStr(r), newName = ReadStr(r);
                    uint status;
                    lock (sync)
                    {
                        status = CalibExists(name) && ValidName(newName) && !CalibExists(newName) ? 0u : 1u;
                        if (status == 0)
                        {
                            bool wasDefault = name == DefaultCalib();
                            Directory.Move(Path.Combine(CalibDir, name), Path.Combine(CalibDir, newName));
                            string info = Path.Combine(CalibDir, newName, "calibration.cfg");
                            if (File.Exists(info))
                                File.WriteAllLines(info, File.ReadAllLines(info).Select(l => l.StartsWith("name ") ? "name " + newName : l));
                            if (wasDefault)
                                WriteDefaultCalib(newName);
                            if (appliedCalib == name)
                                appliedCalib = newName;
                        }
                        Print(String.Format("CALUTIL RENAME_CALIB {0} {1} -> {2}; calibrations: {3}", Show(name), Show(newName), status, String.Join(" ", CalibNames())));
                    }
                    w.Write(status);
                    return true;
                }
                case Code.START_AUTOCALIBRATION:
                    lock (sync)
                    {
                        // No calibration is computed here. Only a new calibration folder with its
                        // info file is made, named by the local time, with _2, _3, ... added while
                        // that name is taken.
                        string stamp = "AutoCalib_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss", CultureInfo.InvariantCulture);
                        string name = stamp;
                        for (int i = 2; CalibExists(name); i++)
                            name = stamp + "_" + i;
                        Directory.CreateDirectory(Path.Combine(CalibDir, name));
                        WriteCalibInfo(name, "automatic calibration with the Vision Engine's camera");
                        Print(String.Format("CALUTIL START_AUTOCALIBRATION -> made {0}; calibrations: {1}", name, String.Join(" ", CalibNames())));
                    }
                    return true;
                case Code.GET_CAMERA_FRAME:
                {
                    byte[] jpeg;
                    lock (sync)
                    {
                        string source;
                        // The frame is read from files or generated, not taken by a camera.
                        jpeg = CameraFrame(out source);
                        Print(String.Format("CALUTIL GET_CAMERA_FRAME -> frame.jpg {0} bytes ({1})", jpeg.Length, source));
                    }
                    w.Write(1u);
                    WriteStr(w, "frame.jpg");
                    w.Write((uint)jpeg.Length);
                    w.Write(jpeg);
                    return true;
                }
                case Code.SEND_CALIBRATION_DATA:
                {
                    string settingsName = ReadStr(r);
                    string settings = ReadStr(r);
                    uint count = r.ReadUInt32();
                    var files = new List<KeyValuePair<string, byte[]>>();
                    for (uint i = 0; i < count; i++)
                    {
                        string name = ReadStr(r);
                        files.Add(new KeyValuePair<string, byte[]>(name, ReadBytes(r, r.ReadUInt32())));
                    }
                    lock (sync)
                    {
                        if (Directory.Exists(PendingDir))
                            Directory.Delete(PendingDir, true);
                        string settingsDir = Path.Combine(PendingDir, "settings"), photoDir = Path.Combine(PendingDir, "photos");
                        Directory.CreateDirectory(settingsDir);
                        Directory.CreateDirectory(photoDir);
                        string settingsFile = ValidName(Path.GetFileName(settingsName)) ? Path.GetFileName(settingsName) : "settings.cfg";
                        File.WriteAllText(Path.Combine(settingsDir, settingsFile), settings);
                        foreach (var f in files)
                        {
                            string name = Path.GetFileName(f.Key.Replace('\\', '/'));
                            File.WriteAllBytes(Path.Combine(photoDir, ValidName(name) ? name : "file" + files.IndexOf(f)), f.Value);
                        }
                        int numProjs;
                        pendingNumProjs = Int32.TryParse(ChunkBlockValue(settings, "config", "numProjs"), out numProjs) ? numProjs : -1;
                        pendingPhotos = Directory.GetFiles(photoDir).Count(IsJpeg);
                        pending = true;
                        Print(String.Format("CALUTIL SEND_CALIBRATION_DATA {0} (numProjs {1}), {2} files ({3} photos) -> pending",
                            Show(settingsName), pendingNumProjs, count, pendingPhotos));
                    }
                    return true;
                }
                case Code.GET_CALIBRATION_STATUS:
                {
                    uint status;
                    lock (sync)
                    {
                        // The status comes from counting photos, not from a calibration run. With
                        // numProjs 3 it is finished (0) only for exactly 2 x 3 + 2 = 8 JPEGs and
                        // failed (2) otherwise, and also failed when nothing was sent or numProjs
                        // was missing.
                        int expected = 2 * pendingNumProjs + 2;
                        status = pending && pendingNumProjs > 0 && pendingPhotos == expected ? 0u : 2u;
                        Print(String.Format("CALUTIL GET_CALIBRATION_STATUS -> {0} ({1})", status,
                            !pending ? "failed: nothing sent"
                            : String.Format("{0}: {1} photos, 2 x numProjs {2} + 2 = {3} expected", status == 0 ? "finished" : "failed", pendingPhotos, pendingNumProjs, expected)));
                    }
                    w.Write(status);
                    return true;
                }
                case Code.SAVE_CALIBRATION:
                {
                    string name = ReadStr(r);
                    uint status;
                    lock (sync)
                    {
                        string result;
                        if (!pending)
                            result = "refused: no calibration data sent";
                        else if (!ValidName(name))
                            result = "refused: not a usable name";
                        else
                        {
                            string dir = Path.Combine(CalibDir, name);
                            bool replaced = Directory.Exists(dir);
                            if (replaced)
                                Directory.Delete(dir, true);
                            Directory.Move(PendingDir, dir);
                            pending = false;
                            WriteCalibInfo(name, String.Format("calibration wizard, {0} photos", pendingPhotos));
                            result = (replaced ? "replaced" : "saved") + " calibrations/" + name;
                        }
                        status = result.StartsWith("refused") ? 1u : 0u;
                        Print(String.Format("CALUTIL SAVE_CALIBRATION {0} -> {1} ({2}); calibrations: {3}", Show(name), status, result, String.Join(" ", CalibNames())));
                    }
                    w.Write(status);
                    return true;
                }
                default:
                    return false;
            }
        }

        // ---------------------------------------------------------------- calibrations (under sync)

        private string[] CalibNames()
        {
            return Directory.GetDirectories(CalibDir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }

        private bool CalibExists(string name)
        {
            return ValidName(name) && Directory.Exists(Path.Combine(CalibDir, name));
        }

        /// <summary>The default calibration of calibrations.cfg; "" when it names none that exists.</summary>
        private string DefaultCalib()
        {
            string name = File.Exists(CalibStateFile) ? ChunkBlockValue(File.ReadAllText(CalibStateFile), "calibrations", "default") : null;
            return name != null && CalibExists(name) ? name : "";
        }

        private void WriteDefaultCalib(string name)
        {
            File.WriteAllText(CalibStateFile, FileHeader + "[calibrations 0]\ndefault " + name + "\n");
        }

        private void WriteCalibInfo(string name, string source)
        {
            File.WriteAllText(Path.Combine(CalibDir, name, "calibration.cfg"), String.Format(
                "{0}[calibration 0]\nname {1}\nsource {2}\ncreated {3}\n", FileHeader, name, source,
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)));
        }

        private static string ChunkBlockValue(string text, string type, string option)
        {
            ChunkBlock block = ChunkText.Find(ChunkText.Parse(text), type);
            string value = block == null ? null : block.Get(option);
            return value == null ? null : value.Trim();
        }

        private static bool IsJpeg(string file)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            return ext == ".jpg" || ext == ".jpeg";
        }

        /// <summary>
        /// The next JPEG of the folder named by AUTOCALIB_WEBCAM_IMAGES (by name, round robin), or a
        /// plain grey frame when it is unset or has none.
        /// </summary>
        private byte[] CameraFrame(out string source)
        {
            string folder = Environment.GetEnvironmentVariable("AUTOCALIB_WEBCAM_IMAGES");
            string[] jpegs = !String.IsNullOrEmpty(folder) && Directory.Exists(folder)
                ? Directory.GetFiles(folder).Where(IsJpeg).OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal).ToArray()
                : new string[0];
            if (jpegs.Length > 0)
            {
                if (folder != cameraFolder)
                {
                    cameraFolder = folder;
                    cameraIndex = 0;
                }
                string file = jpegs[cameraIndex % jpegs.Length];
                source = String.Format("{0} {1}/{2} of AUTOCALIB_WEBCAM_IMAGES", Path.GetFileName(file), cameraIndex % jpegs.Length + 1, jpegs.Length);
                cameraIndex++;
                return File.ReadAllBytes(file);
            }
            source = "generated grey 640x480" + (String.IsNullOrEmpty(folder) ? "" : ", no JPEG in AUTOCALIB_WEBCAM_IMAGES " + folder);
            using (var bitmap = new Bitmap(640, 480))
            using (var g = Graphics.FromImage(bitmap))
            using (var stream = new MemoryStream())
            {
                g.Clear(System.Drawing.Color.FromArgb(128, 128, 128));
                bitmap.Save(stream, ImageFormat.Jpeg);
                return stream.ToArray();
            }
        }

        // ---------------------------------------------------------------- NET2SERIAL

        /// <summary>Handles one byte; false for an unknown one.</summary>
        private bool Net2Serial(byte b)
        {
            lock (sync)
            {
                if (b != N2S_ARM_SHUTDOWN)
                {
                    Print(String.Format("NET2SERIAL unknown byte {0}, connection closed", b));
                    return false;
                }
                armShutdowns++;
                Print(String.Format("NET2SERIAL N2S_ARM_SHUTDOWN (1) -> ARM shutdown {0}", armShutdowns));
                return true;
            }
        }
    }

    public static class Program
    {
        /// <summary>VisionEngine.exe settings-file [data-folder]: serves until killed.</summary>
        public static int Main(string[] args)
        {
            if (args.Length < 1 || args.Length > 2)
            {
                Console.Error.WriteLine("usage: VisionEngine.exe <settings file> [data folder]   (data folder default: data beside the exe)");
                return 2;
            }
            var server = new Server(args[0], args.Length > 1 ? args[1] : null);
            server.Start();
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
