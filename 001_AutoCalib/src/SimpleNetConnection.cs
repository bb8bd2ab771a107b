using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;

internal partial class SimpleNetConnection : IDisposable
{
    private string ip;
    private uint port;

    private unsafe sbyte* ipString;
    private unsafe sbyte* portString;

    private uint socket;

    private unsafe cr_simple_net_op_t* op;

    public unsafe SimpleNetConnection(string ip, uint port)
    {
        this.ip = ip;
        this.port = port;
        ipString = Module1.SystemStringToCharString(ip);
        portString = Module1.SystemStringToCharString(port.ToString());
        socket = UInt32.MaxValue;
    }

    /// <summary>
    /// Opens the link unless it is open. A failure is reported to the user unless silentMode.
    /// </summary>
    public unsafe bool connect(bool silentMode)
    {
        if (is_connected())
        {
            return true;
        }
        socket = Module1.cr_simple_net_connect(ipString, portString);
        if (!is_connected() && !silentMode)
        {
            MessageBox.Show(String.Format("No network connection to {0}:{1}!", ip, port), "Network error");
        }
        return is_connected();
    }

    public bool check_for_data()
    {
        return is_connected() && Module1.cr_simple_net_check_for_data(socket) != 0;
    }

    private bool send(byte[] data)
    {
        return is_connected() && Module1.cr_simple_net_send(socket, data) != 0;
    }

    private byte[] read(int count)
    {
        return is_connected() ? Module1.cr_simple_net_recv(socket, count) : null;
    }

    // All values go out little-endian.
    public bool send_U1(byte value)
    {
        return send(new byte[] { value });
    }

    public bool send_U4(uint value)
    {
        return send(BitConverter.GetBytes(value));
    }

    public bool send_F4(float value)
    {
        return send(BitConverter.GetBytes(value));
    }

    /// <summary>
    /// Sends the first count values narrowed to floats.
    /// </summary>
    private bool send_VF(double[] values, int count)
    {
        byte[] data = new byte[4 * count];
        for (int i = 0; i < count; i++)
        {
            BitConverter.GetBytes((float)values[i]).CopyTo(data, 4 * i);
        }
        return send(data);
    }

    public bool send_V2F(double[] values)
    {
        return send_VF(values, 2);
    }

    public bool send_V4F(double[] values)
    {
        return send_VF(values, 4);
    }

    /// <summary>
    /// A string goes out as its UTF-8 byte count and the bytes.
    /// </summary>
    public bool send_str(string str)
    {
        byte[] data = Encoding.UTF8.GetBytes(str);
        return send_U4((uint)data.Length) && send(data);
    }

    /// <summary>
    /// A chunk file goes out as a string holding its text form.
    /// </summary>
    public unsafe bool send_ChunkFileNet(ChunkFile chunkfile)
    {
        CRChunkFile_s* file = chunkfile.toCRChunkFile();
        string text = Module1.crChunkFileToText(file);
        Module1.crChunkFileDestroy(file);
        return send_str(text);
    }

    public bool send_ChunkFileNetBlock(ChunkBlock block)
    {
        ChunkFile chunkfile = new ChunkFile();
        chunkfile.addBlock(block);
        return send_ChunkFileNet(chunkfile);
    }

    public bool send_ChunkFile(ChunkFile chunkfile, string filename)
    {
        return send_str(filename) && send_ChunkFileNet(chunkfile);
    }

    /// <summary>
    /// Sends the files of a folder: their count, then per file its name, length and bytes.
    /// </summary>
    public bool send_Directory(string directory)
    {
        string[] files = Directory.GetFiles(directory);
        bool done = send_U4((uint)files.Length);
        foreach (string file in files)
        {
            byte[] data = File.ReadAllBytes(file);
            done = done && send_str(Path.GetFileName(file)) && send_U4((uint)data.Length) && send(data);
        }
        return done;
    }

    public byte read_U1()
    {
        byte[] data = read(1);
        return data == null ? (byte)0 : data[0];
    }

    /// <summary>
    /// UInt32.MaxValue when nothing could be read.
    /// </summary>
    public uint read_U4()
    {
        byte[] data = read(4);
        return data == null ? UInt32.MaxValue : BitConverter.ToUInt32(data, 0);
    }

    /// <summary>
    /// null when nothing could be read.
    /// </summary>
    public string read_str()
    {
        uint length = read_U4();
        if (length == UInt32.MaxValue)
        {
            return null;
        }
        byte[] data = read((int)length);
        return data == null ? null : Encoding.UTF8.GetString(data);
    }

    public ChunkFile read_ChunkFileNet()
    {
        string text = read_str();
        if (text == null)
        {
            return null;
        }
        ChunkFile chunkfile = new ChunkFile();
        chunkfile.readText(text);
        return chunkfile;
    }

    /// <summary>
    /// Writes the files sent by send_Directory into the folder, which is created if needed.
    /// </summary>
    public bool receive_Directory(string directory)
    {
        uint count = read_U4();
        if (count == UInt32.MaxValue)
        {
            return false;
        }
        Directory.CreateDirectory(directory);
        for (uint i = 0; i < count; i++)
        {
            string name = read_str();
            uint length = read_U4();
            byte[] data = (name == null || length == UInt32.MaxValue) ? null : read((int)length);
            if (data == null)
            {
                return false;
            }
            File.WriteAllBytes(Path.Combine(directory, Path.GetFileName(name)), data);
        }
        return true;
    }

    /// <summary>
    /// Disconnects first so the native socket is closed while it is still known. The address and
    /// port are cleared only after that, and the unmanaged strings are freed last.
    /// </summary>
    private unsafe void release()
    {
        if (is_connected())
        {
            disconnect();
        }

        ip = string.Empty;

        port = 0;

        // Frees the unmanaged copies of the address and port and clears them, so a second
        // release frees nothing.
        Module1.free(ipString);
        Module1.free(portString);
        ipString = null;
        portString = null;

        GC.KeepAlive(this);
    }

    // wrappers around external functions - mainly to check for connection beforehand and so on

    public bool set_noDelay(int on)
    {
        // Passes the socket value to the native call as it stands. A nonzero result counts as
        // success.
        bool done = Module1.cr_simple_net_set_nodelay(this.socket, on) != 0;
        GC.KeepAlive(this);
        return done;
    }

    public bool connect()
    {
        bool done = this.connect(true);
        return done;
    }

    public bool reconnect()
    {
        bool done = this.reconnect(false);
        return done;
    }

    /// <summary>
    /// The result is true only if a socket is marked open after the reconnect.
    /// </summary>
    public bool reconnect(bool silentMode)
    {
        if (this != null)
        {
            disconnect();
            connect(silentMode);
            if (is_connected())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Disconnects this instance.
    /// </summary>
    /// <returns>true if ok, false if not.</returns>
    public bool disconnect()
    {
        if (this != null)
        {
            // UInt32.MaxValue marks "no socket". Close is skipped for that value, and the field is
            // set back to it so a second disconnect makes no native call.
            if (this.socket != UInt32.MaxValue)
            {
                Module1.cr_simple_net_close(this.socket);
            }
            this.socket = UInt32.MaxValue;

            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Checks the connection.
    /// </summary>
    /// <param name="timeout">The timeout in seconds.</param>
    /// <returns>true if connection established, false if not, or any problem occured.</returns>
    public bool check_connection(uint timeout)
    {
        // Probes reachability with a separate TcpClient. this.socket is never touched, so a true
        // result does not mean this link is connected.
        TcpClient tmp_client = null;
        try
        {
            tmp_client = new TcpClient();
            IAsyncResult iar = tmp_client.BeginConnect(this.ip, Convert.ToInt32(this.port), Module1.ConnectionCallback, tmp_client);
            TimeSpan span = TimeSpan.FromSeconds(timeout);
            // WaitOne returns after the timeout even if the connect is still pending, and
            // Connected decides the result. A timeout of 0 checks at once.
            iar.AsyncWaitHandle.WaitOne(span);
            if (!tmp_client.Connected)
            {
                tmp_client.Close();
                return false;
            }
            else
            {
                tmp_client.Close();
                return true;
            }
        }
        catch (Exception e)
        {
            if (tmp_client != null)
                tmp_client.Close();
            return false;
        }
    }

    /// <summary>
    /// Determines whether this instance is connected.
    /// </summary>
    /// <returns><c>true</c> if this instance is connected; otherwise, <c>false</c> if not connected or any problem occured.</returns>
    public bool is_connected()
    {
        if (this != null)
        {
            // is_connected only reads the socket marker and does no network round trip.
            return this.socket != UInt32.MaxValue ? true : false;
        }
        else
        {
            return false;
        }
    }

    // implement IDisposable
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            release();
        }
    }
    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}
