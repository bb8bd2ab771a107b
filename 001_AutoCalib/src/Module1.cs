using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using NikonCSWrapper;

// Native handles. The structs are opaque: a pointer to one is a handle into a table that Module1
// keeps, the way the native library hands out its objects.
public struct CRChunkFile_s { }
public struct CRChunkBlock_s { }
public struct CRChunkOption_s { }
public struct cr_simple_net_op_t { }

/// <summary>
/// Tags passed as the userdefined value of a chunk option: the type the value holds.
/// </summary>
public static class VmmlType
{
    public const int VMML_TYPE = 1;
    public const int VMML_STRING = 2;
}

/// <summary>
/// The global functions of the program: the chunk file and socket layer, string conversion,
/// logging, button styles and the view mode switch.
/// </summary>
public static unsafe partial class Module1
{
    #region handles

    private static T fromHandle<T>(void* handle)
    {
        return (T)GCHandle.FromIntPtr((IntPtr)handle).Target;
    }

    private static void* toHandle(object target)
    {
        return (void*)GCHandle.ToIntPtr(GCHandle.Alloc(target));
    }

    private static void freeHandle(void* handle)
    {
        GCHandle.FromIntPtr((IntPtr)handle).Free();
    }

    #endregion handles

    #region strings

    /// <summary>
    /// Copies a string into a new zero-terminated UTF-8 buffer; release it with free.
    /// </summary>
    public static sbyte* SystemStringToCharString(string str)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(str ?? String.Empty);
        byte* buffer = (byte*)Marshal.AllocHGlobal(bytes.Length + 1);
        Marshal.Copy(bytes, 0, (IntPtr)buffer, bytes.Length);
        buffer[bytes.Length] = 0;
        return (sbyte*)buffer;
    }

    public static string CharStringToSystemString(sbyte* str)
    {
        int length = 0;
        while (str[length] != 0)
            length++;
        return new string(str, 0, length, Encoding.UTF8);
    }

    public static void free(void* buffer)
    {
        if (buffer != null)
            Marshal.FreeHGlobal((IntPtr)buffer);
    }

    public static void crDebug(sbyte* message)
    {
        Console.Error.WriteLine(CharStringToSystemString(message));
        free(message);
    }

    public static void WriteLogfile(string file, string text)
    {
        try
        {
            File.AppendAllText(file, String.Format("{0:yyyy-MM-dd HH:mm:ss} {1}{2}", DateTime.Now, text, Environment.NewLine));
        }
        catch (Exception)
        {
        }
    }

    #endregion strings

    #region chunk files

    // A native option is { name, value, tag }; a native block is its list of options and a
    // native file its list of blocks.
    public static CRChunkFile_s* crChunkFileCreate()
    {
        return (CRChunkFile_s*)toHandle(new List<IntPtr>());
    }

    public static int crChunkFileAddBlock(CRChunkFile_s* file, CRChunkBlock_s* block)
    {
        fromHandle<List<IntPtr>>(file).Add((IntPtr)block);
        return 1;
    }

    public static void crChunkFileDestroy(CRChunkFile_s* file)
    {
        foreach (IntPtr block in fromHandle<List<IntPtr>>(file))
        {
            freeHandle((void*)block);
        }
        freeHandle(file);
    }

    public static CRChunkBlock_s* crChunkBlockCreate()
    {
        return (CRChunkBlock_s*)toHandle(new List<string[]>());
    }

    /// <summary>
    /// Takes over both strings.
    /// </summary>
    public static CRChunkOption_s* crChunkOptionCreate(sbyte* name, sbyte* value, int userdefined)
    {
        string[] option = new string[] { CharStringToSystemString(name), CharStringToSystemString(value), userdefined.ToString() };
        free(name);
        free(value);
        return (CRChunkOption_s*)toHandle(option);
    }

    public static int crChunkBlockAddorOverwriteOption(CRChunkBlock_s* block, CRChunkOption_s* option)
    {
        List<string[]> options = fromHandle<List<string[]>>(block);
        string[] opt = fromHandle<string[]>(option);
        freeHandle(option);
        int index = options.FindIndex(o => o[0] == opt[0]);
        if (index >= 0)
            options[index] = opt;
        else
            options.Add(opt);
        return 1;
    }

    /// <summary>
    /// The text form of a chunk file: per block a header line "[type id]", then one line
    /// "name value" per option ("name:tag value" when the tag is not 0). The type and id
    /// options stand in the header.
    /// </summary>
    public static string crChunkFileToText(CRChunkFile_s* file)
    {
        StringBuilder text = new StringBuilder();
        foreach (IntPtr block in fromHandle<List<IntPtr>>(file))
        {
            List<string[]> options = fromHandle<List<string[]>>((void*)block);
            string[] type = options.Find(o => o[0] == "type");
            string[] id = options.Find(o => o[0] == "id");
            text.AppendFormat("[{0} {1}]\n", type != null ? type[1] : "", id != null ? id[1] : "0");
            foreach (string[] option in options)
            {
                if (option[0] == "type" || option[0] == "id")
                    continue;
                text.AppendFormat(option[2] == "0" ? "{0} {2}\n" : "{0}:{1} {2}\n", option[0], option[2], option[1]);
            }
        }
        return text.ToString();
    }

    /// <summary>
    /// Writes the chunk file as text; 0 on success.
    /// </summary>
    public static int crChunkFileWrite(CRChunkFile_s* file, sbyte* filename)
    {
        try
        {
            File.WriteAllText(CharStringToSystemString(filename), crChunkFileToText(file));
            return 0;
        }
        catch (Exception)
        {
            return -1;
        }
    }

    #endregion chunk files

    #region sockets

    /// <summary>
    /// Sets up the network layer; the socket table here needs no set-up and takes no receive or
    /// close callbacks.
    /// </summary>
    public static void crNetInit(int receiveFunc, int closeFunc)
    {
    }

    private static Dictionary<uint, Socket> sockets = new Dictionary<uint, Socket>();
    private static uint nextSocket = 0;

    /// <summary>
    /// Opens a TCP link; returns its handle, or UInt32.MaxValue when it cannot connect.
    /// </summary>
    public static uint cr_simple_net_connect(sbyte* host, sbyte* port)
    {
        Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        try
        {
            IAsyncResult iar = socket.BeginConnect(CharStringToSystemString(host), Int32.Parse(CharStringToSystemString(port)), null, null);
            if (!iar.AsyncWaitHandle.WaitOne(3000))
                throw new SocketException((int)SocketError.TimedOut);
            socket.EndConnect(iar);
            socket.ReceiveTimeout = 30000;
        }
        catch (Exception)
        {
            socket.Close();
            return UInt32.MaxValue;
        }
        lock (sockets)
        {
            sockets[nextSocket] = socket;
            return nextSocket++;
        }
    }

    private static Socket getSocket(uint socket)
    {
        lock (sockets)
        {
            Socket s;
            return sockets.TryGetValue(socket, out s) ? s : null;
        }
    }

    public static int cr_simple_net_close(uint socket)
    {
        Socket s = getSocket(socket);
        if (s == null)
            return 0;
        lock (sockets)
        {
            sockets.Remove(socket);
        }
        s.Close();
        return 1;
    }

    public static int cr_simple_net_set_nodelay(uint socket, int on)
    {
        Socket s = getSocket(socket);
        if (s == null)
            return 0;
        s.NoDelay = on != 0;
        return 1;
    }

    /// <summary>
    /// Sends all bytes; 1 on success, 0 also when the peer has closed the link (readable with
    /// nothing to read), since a send into it would be lost.
    /// </summary>
    public static int cr_simple_net_send(uint socket, byte[] data)
    {
        try
        {
            Socket s = getSocket(socket);
            if (s.Poll(0, SelectMode.SelectRead) && s.Available == 0)
                return 0;
            s.Send(data);
            return 1;
        }
        catch (Exception)
        {
            return 0;
        }
    }

    /// <summary>
    /// Reads exactly count bytes; null when the link fails or closes first.
    /// </summary>
    public static byte[] cr_simple_net_recv(uint socket, int count)
    {
        byte[] data = new byte[count];
        try
        {
            Socket s = getSocket(socket);
            for (int got = 0; got < count; )
            {
                int n = s.Receive(data, got, count - got, SocketFlags.None);
                if (n == 0)
                    return null;
                got += n;
            }
            return data;
        }
        catch (Exception)
        {
            return null;
        }
    }

    public static int cr_simple_net_check_for_data(uint socket)
    {
        Socket s = getSocket(socket);
        return (s != null && s.Available > 0) ? 1 : 0;
    }

    /// <summary>
    /// Ends the connect attempt of a reachability probe.
    /// </summary>
    public static void ConnectionCallback(IAsyncResult iar)
    {
        try
        {
            ((TcpClient)iar.AsyncState).EndConnect(iar);
        }
        catch (Exception)
        {
        }
    }

    #endregion sockets

    #region GUI

    /// <summary>
    /// Waits while the message loop goes on, so handlers and timers keep running.
    /// </summary>
    public static void mySleep(uint ms)
    {
        DateTime end = DateTime.Now.AddMilliseconds(ms);
        do
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(5);
        } while (DateTime.Now < end);
    }

    /// <summary>
    /// Button styles: -1 disabled, 0 available, 1 current or done, 2 active (running, selected or
    /// pressed in), 5 to be repeated. Only -1 disables: a caller that wants an active button
    /// disabled says so (as the wizard does), and an active toggle stays clickable.
    /// </summary>
    public static void updateButton(Button button, int state)
    {
        button.Enabled = (state != -1);
        switch (state)
        {
            case 1:
                button.BackColor = Color.MediumSeaGreen;
                button.FlatStyle = FlatStyle.Flat;
                break;
            case 2:
                button.BackColor = Color.Gold;
                button.FlatStyle = FlatStyle.Flat;
                break;
            case 5:
                button.BackColor = Color.Orange;
                button.FlatStyle = FlatStyle.Flat;
                break;
            default:
                button.BackColor = SystemColors.Control;
                button.FlatStyle = FlatStyle.System;
                break;
        }
    }


    // convert a color bitmap to grayscale
    public static Bitmap ConvertColorBitmapToGrayscaleBitmap(Bitmap sourceBMP)
    {
        // image width & height
        uint w = (uint)sourceBMP.Width;
        uint h = (uint)sourceBMP.Height;

        Bitmap grayscaleBMP = new Bitmap((int)w, (int)h, PixelFormat.Format8bppIndexed);


        ColorPalette palette = grayscaleBMP.Palette;
        // The palette is a linear grey ramp, so an 8-bit index value equals its brightness.
        // Without it, the indexed bitmap would show the default colour palette.
        for (Int32 i = 0; i < 256; i++)
            palette.Entries[i] = Color.FromArgb(255, i, i, i);
        grayscaleBMP.Palette = palette;

        // checking source image pixel format
        if (sourceBMP.PixelFormat == PixelFormat.Format8bppIndexed)
        {
            // An 8bpp indexed source is returned as a clone with its own palette, and no
            // conversion is done.
            grayscaleBMP = (Bitmap)sourceBMP.Clone();
        }
        else
        {
            unsafe
            {
                uint index, colorsize;

                switch (sourceBMP.PixelFormat)
                {
                    case PixelFormat.Format24bppRgb:
                        colorsize = 3;
                        break;
                    case PixelFormat.Format32bppRgb:
                        colorsize = 4;
                        break;
                    case PixelFormat.Format32bppArgb:
                        colorsize = 4;
                        break;
                    default:
                        // Only 24bpp RGB and 32bpp RGB/ARGB are converted. Any other format
                        // throws here, before any bits are locked.
                        throw new InvalidOperationException("Image format not supported");
                }

                // lock source bitmap in memory
                Rectangle sourceBMPLockRect = new Rectangle(0, 0, (int)w, (int)h);
                // Both bitmaps stay locked while raw pointers are in use and are unlocked only
                // after the loop. Touching them through GDI+ while locked would fail.
                BitmapData sourceBMPlock = sourceBMP.LockBits(sourceBMPLockRect,
                    ImageLockMode.ReadOnly, sourceBMP.PixelFormat);

                // lock grayscale destination image in memory
                Rectangle grayscaleBMPLockRect = new Rectangle(0, 0, (int)w, (int)h);
                BitmapData grayscaleBMPlock = grayscaleBMP.LockBits(grayscaleBMPLockRect,
                    ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);

                // calculate stride offset of source image
                int stride_source = sourceBMPlock.Stride;

                // calculate stride offset of destination image
                int stride_dest = grayscaleBMPlock.Stride;

                // Get the address of the first source pixel.
                IntPtr sourceBMPScan0 = sourceBMPlock.Scan0;
                byte* pColor = (byte*)sourceBMPScan0.ToPointer();

                // Get the address of the first destination pixel.
                IntPtr grayscaleBMPScan0 = grayscaleBMPlock.Scan0;
                byte* pGray = (byte*)grayscaleBMPScan0.ToPointer();

                // process whole image(bitmap)
                for (uint iw = 0; iw < h; ++iw)
                {
                    index = 0;

                    for (uint jw = 0; jw < w; ++jw)
                    {
                        // convert colored pixel to grayscale (weighted green, blue and red)
                        uint gray = (uint)(pColor[index + 1] * 0.587 + pColor[index + 0] * 0.114 + pColor[index + 2] * 0.299);

                        // grayscale pixels values have equal amounts of blue green and red
                        byte byt = (byte)gray;
                        // The destination has one byte per pixel, so the column index is used
                        // directly. The source offset advances by colorsize instead.
                        pGray[jw] = byt;

                        // assign alpha value to grayscale bitmap
                        if (colorsize == 4)
                        {
                            uint alphaCalculation, finalAlphaCalculation;

                            alphaCalculation = pColor[index + 3];
                            alphaCalculation = (uint)((double)alphaCalculation / 255);
                            finalAlphaCalculation = (uint)(alphaCalculation * byt);

                            pGray[jw] = (byte)finalAlphaCalculation;
                        }

                        // increment by 4 (32bpp) or 3 (24bpp)
                        index += colorsize;
                    }

                    // step to next row
                    pColor = pColor + stride_source;
                    pGray = pGray + stride_dest;
                }

                // unlock locked bits
                sourceBMP.UnlockBits(sourceBMPlock);
                grayscaleBMP.UnlockBits(grayscaleBMPlock);
            }
        }
        return grayscaleBMP;
    }

    /// <summary>
    /// Presses (flag 2 clear) or releases (flag 2 set) a key in the window that has the focus;
    /// virtual key 13 is Enter.
    /// </summary>
    public static void keybd_event(byte bVk, byte bScan, uint dwFlags, uint dwExtraInfo)
    {
        if ((dwFlags & 2) == 0)
            SendKeys.Send(bVk == 13 ? "{ENTER}" : ((char)bVk).ToString());
    }

    #endregion GUI

    #region math

    public static double sqrt(double x)
    {
        return Math.Sqrt(x);
    }

    public static double pow(double x, double y)
    {
        return Math.Pow(x, y);
    }

    #endregion math

    #region view mode

    /// <summary>
    /// Sends view mode 0..7 (3D static, 3D dynamic, 2D static quality, 2D dynamic quality,
    /// 3D static motion, 2D static motion, 2D dynamic motion, full screen). Without force it is
    /// sent only when it differs from the current mode.
    /// </summary>
    public static void SwitchViewMode(VRWall aconf, uint viewMode, bool force)
    {
        if (viewMode > 7 || (!force && aconf.current_viewMode == viewMode))
            return;
        aconf.netCommands.setViewMode(viewMode);
        aconf.current_viewMode = (int)viewMode;
    }

    #endregion view mode
}

/// <summary>
/// The camera table behind NikonCameraSpecification: one [camera N] block per model with the
/// options "model" and "L", "M", "S" (width and height per capture mode).
/// </summary>
public static unsafe partial class Module1
{
    private static readonly string[] captureModes = { "L", "M", "S" };

    public static NikonCameraSpecification* createNikonCameraSpecification(string file)
    {
        NikonCameraSpecification* spec = (NikonCameraSpecification*)Marshal.AllocHGlobal(sizeof(NikonCameraSpecification));
        spec->table = (IntPtr)toHandle(new ChunkFile(file));
        return spec;
    }

    private static ChunkBlock camera(NikonCameraSpecification* spec, int index)
    {
        return fromHandle<ChunkFile>((void*)spec->table).getBlock("camera", (uint)index);
    }

    /// <summary>
    /// The number of camera models.
    /// </summary>
    public static int getCameraCount(NikonCameraSpecification* spec)
    {
        int count = 0;
        while (camera(spec, count) != null)
            count++;
        return count;
    }

    /// <summary>
    /// The model name at index; empty past the last model.
    /// </summary>
    public static string getCameraModel(NikonCameraSpecification* spec, int index)
    {
        string model = String.Empty;
        ChunkBlock block = camera(spec, index);
        if (block != null)
            block.getOption("model", ref model);
        return model;
    }

    /// <summary>
    /// The index of a model; -1 when unknown.
    /// </summary>
    public static int getCameraIndex(NikonCameraSpecification* spec, string model)
    {
        for (int i = 0; i < getCameraCount(spec); i++)
        {
            if (getCameraModel(spec, i).Equals(model))
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Width and height of a model's images in capture mode 0 (L), 1 (M) or 2 (S).
    /// </summary>
    public static uint[] getCameraResolution(NikonCameraSpecification* spec, string model, int captureMode)
    {
        uint[] resolution = new uint[2];
        int index = getCameraIndex(spec, model);
        if (index >= 0 && captureMode >= 0 && captureMode < captureModes.Length)
            camera(spec, index).getOption(captureModes[captureMode], ref resolution);
        return resolution;
    }
}
