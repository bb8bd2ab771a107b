/*
 * Routes each call to one of up to three TCP links, chosen per call by ConnectionType: CALUTIL,
 * CALVIEW or NET2SERIAL. The constructor builds a SimpleNetConnection for a type only when its
 * port is non-zero. Every public method then switches on the type, forwards to that link and
 * returns its result. When the link was not built, the method returns a fixed fallback instead:
 * false, 0, an empty string or null. Links start closed, so connect must succeed for a type before
 * its sends and reads do more than fail, except the NET2SERIAL byte send, which reopens its own
 * socket.
 */
using System;
using System.Linq;

public class NetConnections : IDisposable
{
    /// <summary>
    /// Host addresses for the CALVIEW, CALUTIL and NET2SERIAL links. They are read only when the
    /// links are built, and release empties them.
    /// </summary>
    private string CV_IP;
    private string CU_IP;
    private string N2S_IP;

    /// <summary>
    /// A port of 0 means the matching link is never created, so every call for that type takes the
    /// fallback path.
    /// </summary>
    private uint calutilPort;
    private uint calviewPort;
    private uint net2serialPort;

    private string MAC;

    /// <summary>
    /// Each is null when its port was 0. Otherwise it holds the socket state of that link for the
    /// life of this object.
    /// </summary>
    private SimpleNetConnection calviewConn;
    private SimpleNetConnection calutilConn;
    private SimpleNetConnection net2serialConn;

    public NetConnections(string CV_IP, string CU_IP, string N2S_IP, string MAC, uint calutilPort, uint calviewPort, uint net2serialPort)
    {
        // string.Copy throws ArgumentNullException on null, so all four strings must be non-null
        // even for a link whose port is 0.
        this.CV_IP = string.Copy(CV_IP);
        this.CU_IP = string.Copy(CU_IP);
        this.N2S_IP = string.Copy(N2S_IP);
        this.MAC = string.Copy(MAC);
        this.calutilPort = calutilPort;
        this.calviewPort = calviewPort;
        this.net2serialPort = net2serialPort;

        // Creating a link does not connect it: SimpleNetConnection only stores the address and
        // port, converts them to unmanaged strings and marks its socket closed. Example:
        // calviewPort 5000 builds a closed CALVIEW link, while calviewPort 0 leaves calviewConn
        // null.
        if (this.calviewPort > 0)
        {
            calviewConn = new SimpleNetConnection(this.CV_IP, this.calviewPort);
            calviewConn.set_noDelay(1);
        }
        else
        {
            calviewConn = null;
        }
        if (this.calutilPort > 0)
        {
            calutilConn = new SimpleNetConnection(this.CU_IP, this.calutilPort);
            calutilConn.set_noDelay(1);
        }
        else
        {
            calutilConn = null;
        }
        if (this.net2serialPort > 0)
        {
            net2serialConn = new SimpleNetConnection(this.N2S_IP, this.net2serialPort);
            net2serialConn.set_noDelay(1);
        }
        else
        {
            net2serialConn = null;
        }
    }

    /// <summary>
    /// Empties the stored addresses and closes any link that still has a socket. Links that were
    /// never built or never connected are skipped. Reached through Dispose.
    /// </summary>
    private void release()
    {
        CV_IP = string.Empty;
        CU_IP = string.Empty;
        N2S_IP = string.Empty;
        MAC = string.Empty;

        // is_connected only checks that a socket handle is recorded. A link whose peer has gone
        // away still counts as open, so it is closed here too.
        if (calviewConn != null && calviewConn.is_connected())
        {
            calviewConn.disconnect();
        }
        if (calutilConn != null && calutilConn.is_connected())
        {
            calutilConn.disconnect();
        }
        if (net2serialConn != null && net2serialConn.is_connected())
        {
            net2serialConn.disconnect();
        }

        GC.KeepAlive(this);
    }

    #region tcp connection methods

    /// <summary>
    /// Connects the configured network connection.
    /// </summary>
    /// <param name="connType">Type of the conn.</param>
    /// <param name="silentMode">if set to <c>true</c> [silent mode].</param>
    /// <returns><c>true</c> if connected, <c>false</c> if not.</returns>
    public bool connect(ConnectionType connType, bool silentMode)
    {
        if (this == null)
        {
            return false;
        }
        // Returns the link's own result. That is true at once if the link already has a socket,
        // otherwise the outcome of a new attempt through the Module1 socket functions. With
        // silentMode false, a failed attempt also shows a message box. A type whose link was not
        // built returns false without any attempt.
        switch (connType)
        {
            case ConnectionType.CALUTIL:
                if (calutilConn != null)
                {
                    bool result = calutilConn.connect(silentMode);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.CALVIEW:
                if (calviewConn != null)
                {
                    bool result = calviewConn.connect(silentMode);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.NET2SERIAL:
                if (net2serialConn != null)
                {
                    bool result = net2serialConn.connect(silentMode);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
        }
        // Reached when the link for connType was not built because its port was 0, or when
        // connType is none of the three handled values.
        GC.KeepAlive(this);
        return false;
    }

    /// <summary>
    /// Non-silent variant: a failed attempt shows a network error box to the user before returning
    /// false.
    /// </summary>
    public bool connect(ConnectionType connType)
    {
        bool tmp = this.connect(connType, false);
        return tmp;
    }
    /// <summary>
    /// Tcps the disconnect.
    /// </summary>
    /// <param name="connType">Type of the conn.</param>
    /// <returns></returns>
    public bool disconnect(ConnectionType connType)
    {
        if (this == null)
        {
            return false;
        }
        // Closes the link's socket if one is open and marks it closed. The link returns true even
        // when nothing was open, so false here only means the link for this type was not built.
        switch (connType)
        {
            case ConnectionType.CALUTIL:
                if (calutilConn != null)
                {
                    bool result = calutilConn.disconnect();
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.CALVIEW:
                if (calviewConn != null)
                {
                    bool result = calviewConn.disconnect();
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.NET2SERIAL:
                if (net2serialConn != null)
                {
                    bool result = net2serialConn.disconnect();
                    GC.KeepAlive(this);
                    return result;
                }
                break;
        }
        GC.KeepAlive(this);
        return false;
    }


    /// <summary>
    /// Checks the connection to a specific connection type used in this instance.
    /// </summary>
    /// <param name="connType">Type of the conn.</param>
    /// <returns>true if connection is established, false if not or any problem occured.</returns>

    public bool check_connection(ConnectionType connType, uint timeout)
    {
        if (this == null)
        {
            return false;
        }
        // Does not use or change the link's own socket. The link opens a temporary TcpClient to
        // the same address and port, waits up to timeout seconds, closes it and reports whether it
        // connected. True therefore means the peer accepts connections, not that connect was
        // called. Example: timeout 3 blocks about 3 seconds at most on an unreachable host, then
        // returns false.
        switch (connType)
        {
            case ConnectionType.CALUTIL:
                if (calutilConn != null)
                {
                    bool result = calutilConn.check_connection(timeout);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.CALVIEW:
                if (calviewConn != null)
                {
                    bool result = calviewConn.check_connection(timeout);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.NET2SERIAL:
                if (net2serialConn != null)
                {
                    bool result = net2serialConn.check_connection(timeout);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
        }
        GC.KeepAlive(this);
        return false;
    }

    /// <summary>
    /// Checks for data on the network connection line of a specific type configured in this instance.
    /// </summary>
    /// <param name="connType">Type of the conn.</param>
    /// <returns>true if there is data on the line, false if not or any problem occured.</returns>
    public bool check_for_data(ConnectionType connType)
    {
        if (this == null)
        {
            return false;
        }
        // False when the link is not built or has no socket. Otherwise the result is whether the
        // Module1 check reports data waiting on that socket.
        switch (connType)
        {
            case ConnectionType.CALUTIL:
                if (calutilConn != null)
                {
                    bool result = calutilConn.check_for_data();
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.CALVIEW:
                if (calviewConn != null)
                {
                    bool result = calviewConn.check_for_data();
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.NET2SERIAL:
                if (net2serialConn != null)
                {
                    bool result = net2serialConn.check_for_data();
                    GC.KeepAlive(this);
                    return result;
                }
                break;
        }
        GC.KeepAlive(this);
        return false;
    }

    /// <summary>
    /// Sends the U1 -> unsigned integer 8 bit - also 'byte'.
    /// </summary>
    /// <param name="connType">Type of the conn.</param>
    /// <param name="value">The value.</param>
    /// <returns></returns>
    public bool send_U1(ConnectionType connType, byte value)
    {
        if (this == null)
        {
            return false;
        }
        // Sends one byte. Returns false when the link is missing, has no socket, or the send
        // fails.
        switch (connType)
        {
            case ConnectionType.CALUTIL:
                if (calutilConn != null)
                {
                    bool result = calutilConn.send_U1(value);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.CALVIEW:
                if (calviewConn != null)
                {
                    bool result = calviewConn.send_U1(value);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.NET2SERIAL:
                if (net2serialConn != null)
                {
                    // NET2SERIAL drops and reopens its socket before every single byte, in
                    // non-silent mode. A failed reopen shows a message box, and the byte is then
                    // not sent because the link has no socket. The other types, and every other
                    // send for NET2SERIAL, use the socket as it is.
                    net2serialConn.reconnect();
                    bool result = net2serialConn.send_U1(value);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
        }
        GC.KeepAlive(this);
        return false;
    }

    /// <summary>
    /// Sends the U4 -> unsigned integer 32 bit - also 'uint'.
    /// </summary>
    /// <param name="connType">Type of the conn.</param>
    /// <param name="value">The value.</param>
    /// <returns></returns>
    public bool send_U4(ConnectionType connType, uint value)
    {
        if (this == null)
        {
            return false;
        }
        // Sends the four bytes BitConverter gives for value. For example, 1 goes out as 01 00 00
        // 00 on a little-endian machine. read_U4 decodes the same layout, and strings, files and
        // counts are prefixed with values sent this way.
        switch (connType)
        {
            case ConnectionType.CALUTIL:
                if (calutilConn != null)
                {
                    bool result = calutilConn.send_U4(value);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.CALVIEW:
                if (calviewConn != null)
                {
                    bool result = calviewConn.send_U4(value);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.NET2SERIAL:
                if (net2serialConn != null)
                {
                    bool result = net2serialConn.send_U4(value);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
        }
        GC.KeepAlive(this);
        return false;
    }

    /// <summary>
    /// Sends the V2 F -> double 2 values.
    /// </summary>
    /// <param name="connType">Type of the conn.</param>
    /// <param name="values">The values.</param>
    /// <returns></returns>
    public bool send_V2F(ConnectionType connType, double[] values)
    {
        if (this == null)
        {
            return false;
        }
        // Sends values[0] and values[1] narrowed to float, 8 bytes in all. Further elements are
        // ignored, and an array with fewer than two elements throws IndexOutOfRangeException
        // inside the link. Example: {0.1, 2.5} goes out as the bits of 0.1f and 2.5f, so 0.1 loses
        // precision.
        switch (connType)
        {
            case ConnectionType.CALUTIL:
                if (calutilConn != null)
                {
                    bool result = calutilConn.send_V2F(values);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.CALVIEW:
                if (calviewConn != null)
                {
                    bool result = calviewConn.send_V2F(values);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.NET2SERIAL:
                if (net2serialConn != null)
                {
                    bool result = net2serialConn.send_V2F(values);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
        }
        GC.KeepAlive(this);
        return false;
    }

    /// <summary>
    /// Sends the V4 F -> double 4 values.
    /// </summary>
    /// <param name="connType">Type of the conn.</param>
    /// <param name="values">The values.</param>
    /// <returns></returns>
    public bool send_V4F(ConnectionType connType, double[] values)
    {
        if (this == null)
        {
            return false;
        }
        // Same layout as send_V2F but with the first four elements, 16 bytes in all. The array
        // needs at least four elements.
        switch (connType)
        {
            case ConnectionType.CALUTIL:
                if (calutilConn != null)
                {
                    bool result = calutilConn.send_V4F(values);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.CALVIEW:
                if (calviewConn != null)
                {
                    bool result = calviewConn.send_V4F(values);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.NET2SERIAL:
                if (net2serialConn != null)
                {
                    bool result = net2serialConn.send_V4F(values);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
        }
        GC.KeepAlive(this);
        return false;
    }

    /// <summary>
    /// Sends the F4 -> single float 1 value.
    /// </summary>
    /// <param name="connType">Type of the conn.</param>
    /// <param name="value">The value.</param>
    /// <returns></returns>
    public bool send_F4(ConnectionType connType, float value)
    {
        if (this == null)
        {
            return false;
        }
        // Sends the 4 bytes of the float as BitConverter lays them out, with no narrowing or
        // prefix.
        switch (connType)
        {
            case ConnectionType.CALUTIL:
                if (calutilConn != null)
                {
                    bool result = calutilConn.send_F4(value);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.CALVIEW:
                if (calviewConn != null)
                {
                    bool result = calviewConn.send_F4(value);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.NET2SERIAL:
                if (net2serialConn != null)
                {
                    bool result = net2serialConn.send_F4(value);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
        }
        GC.KeepAlive(this);
        return false;
    }

    /// <summary>
    /// Sends the string via network.
    /// </summary>
    /// <param name="connType">Type of the conn.</param>
    /// <param name="str">The string.</param>
    /// <returns></returns>
    public bool send_str(ConnectionType connType, string str)
    {
        if (this == null)
        {
            return false;
        }
        // Writes the UTF-8 byte count as a U4 and then the bytes. The count is of bytes, not
        // characters, so "äb" is sent as 3 followed by 3 bytes. The bytes are sent only if the
        // count was. A null string throws inside the encoder.
        switch (connType)
        {
            case ConnectionType.CALUTIL:
                if (calutilConn != null)
                {
                    bool result = calutilConn.send_str(str);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.CALVIEW:
                if (calviewConn != null)
                {
                    bool result = calviewConn.send_str(str);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.NET2SERIAL:
                if (net2serialConn != null)
                {
                    bool result = net2serialConn.send_str(str);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
        }
        GC.KeepAlive(this);
        return false;
    }

    /// <summary>
    /// Sends the sys string via network.
    /// </summary>
    /// <param name="connType">Type of the conn.</param>
    /// <param name="sysStr">The system string.</param>
    /// <returns></returns>
    public bool send_sysStr(ConnectionType connType, string sysStr)
    {
        bool retVal = true;
        // Null or empty text sends nothing and returns false. By contrast, send_str sends an empty
        // string as a zero count.
        if (sysStr != null && sysStr.Length > 0)
        {
            retVal = this.send_str(connType, sysStr);
            return retVal;
        }
        return false;
    }

    /// <summary>
    /// Sends a ChunkFileNetBlock via network
    /// </summary>
    /// <param name="connType">Type of the conn.</param>
    /// <param name="block">The block.</param>
    /// <returns></returns>
    public bool send_ChunkFileNetBlock(ConnectionType connType, ChunkBlock block)
    {
        if (this == null)
        {
            return false;
        }
        // The link wraps the block in a new ChunkFile holding just that block and sends it as
        // send_ChunkFileNet does. The receiver reads it with read_ChunkFileNet.
        switch (connType)
        {
            case ConnectionType.CALUTIL:
                if (calutilConn != null)
                {
                    bool result = calutilConn.send_ChunkFileNetBlock(block);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.CALVIEW:
                if (calviewConn != null)
                {
                    bool result = calviewConn.send_ChunkFileNetBlock(block);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.NET2SERIAL:
                if (net2serialConn != null)
                {
                    bool result = net2serialConn.send_ChunkFileNetBlock(block);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
        }
        GC.KeepAlive(this);
        return false;
    }

    /// <summary>
    /// Sends the chunk file via network.
    /// </summary>
    /// <param name="connType">Type of the conn.</param>
    /// <param name="chunkfile">The chunkfile.</param>
    /// <returns></returns>
    public bool send_ChunkFileNet(ConnectionType connType, ChunkFile chunkfile)
    {
        if (this == null)
        {
            return false;
        }
        // The link converts the chunk file into a Module1 chunk-file structure, turns that into
        // text and destroys the structure. It then sends the text as a string, a byte count
        // followed by UTF-8 bytes.
        switch (connType)
        {
            case ConnectionType.CALUTIL:
                if (calutilConn != null)
                {
                    bool result = calutilConn.send_ChunkFileNet(chunkfile);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.CALVIEW:
                if (calviewConn != null)
                {
                    bool result = calviewConn.send_ChunkFileNet(chunkfile);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.NET2SERIAL:
                if (net2serialConn != null)
                {
                    bool result = net2serialConn.send_ChunkFileNet(chunkfile);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
        }
        GC.KeepAlive(this);
        return false;
    }

    /// <summary>
    /// Sends a parsed chunkfile via network.
    /// </summary>
    /// <param name="connType">Type of the conn.</param>
    /// <param name="chunkfile">The chunkfile.</param>
    /// <param name="filename">The filename.</param>
    /// <returns></returns>
    public bool send_ChunkFile(ConnectionType connType, ChunkFile chunkfile, string filename)
    {
        if (this == null)
        {
            return false;
        }
        // Sends filename as a string, then the chunk file as in send_ChunkFileNet. If the name
        // cannot be sent, the file is not sent either and the result is false.
        switch (connType)
        {
            case ConnectionType.CALUTIL:
                if (calutilConn != null)
                {
                    bool result = calutilConn.send_ChunkFile(chunkfile, filename);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.CALVIEW:
                if (calviewConn != null)
                {
                    bool result = calviewConn.send_ChunkFile(chunkfile, filename);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.NET2SERIAL:
                if (net2serialConn != null)
                {
                    bool result = net2serialConn.send_ChunkFile(chunkfile, filename);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
        }
        GC.KeepAlive(this);
        return false;
    }

    /// <summary>
    /// Sends the directory via network.
    /// </summary>
    /// <param name="connType">Type of the conn.</param>
    /// <param name="directory">The directory to be sent.</param>
    /// <returns></returns>
    public bool send_Directory(ConnectionType connType, string directory)
    {
        if (this == null)
        {
            return false;
        }
        // Sends only the top-level files of directory, not subfolders. First comes the file count,
        // then each file's name without its path, its byte length and its bytes; receive_Directory
        // reads this layout. Each file is read whole into memory. After a failed send, the loop
        // still reads the remaining files but sends nothing more and returns false.
        switch (connType)
        {
            case ConnectionType.CALUTIL:
                if (calutilConn != null)
                {
                    bool result = calutilConn.send_Directory(directory);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.CALVIEW:
                if (calviewConn != null)
                {
                    bool result = calviewConn.send_Directory(directory);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.NET2SERIAL:
                if (net2serialConn != null)
                {
                    bool result = net2serialConn.send_Directory(directory);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
        }
        GC.KeepAlive(this);
        return false;
    }

    /// <summary>
    /// Reads the U1  value from network.
    /// </summary>.
    /// <param name="connType">Type of the conn.</param>
    /// <returns>read value.</returns>
    public byte read_U1(ConnectionType connType)
    {
        if (this == null)
        {
            return (byte)0;
        }
        // Reads one byte. The result is 0 both when the link is missing and when the read fails,
        // so a 0 result alone does not show whether a byte arrived.
        switch (connType)
        {
            case ConnectionType.CALUTIL:
                if (calutilConn != null)
                {
                    byte result = calutilConn.read_U1();
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.CALVIEW:
                if (calviewConn != null)
                {
                    byte result = calviewConn.read_U1();
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.NET2SERIAL:
                if (net2serialConn != null)
                {
                    byte result = net2serialConn.read_U1();
                    GC.KeepAlive(this);
                    return result;
                }
                break;
        }
        GC.KeepAlive(this);
        return (byte)0;
    }

    /// <summary>
    /// Reads the U4  value from network.
    /// </summary>.
    /// <param name="connType">Type of the conn.</param>
    /// <returns>read value.</returns>
    public uint read_U4(ConnectionType connType)
    {
        if (this == null)
        {
            return (uint)0;
        }
        // Decodes four bytes in the send_U4 layout. The fallbacks differ: 0 when the link for this
        // type is missing, UInt32.MaxValue when the link exists but has no socket or the read
        // fails.
        switch (connType)
        {
            case ConnectionType.CALUTIL:
                if (calutilConn != null)
                {
                    uint result = calutilConn.read_U4();
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.CALVIEW:
                if (calviewConn != null)
                {
                    uint result = calviewConn.read_U4();
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.NET2SERIAL:
                if (net2serialConn != null)
                {
                    uint result = net2serialConn.read_U4();
                    GC.KeepAlive(this);
                    return result;
                }
                break;
        }
        GC.KeepAlive(this);
        return (uint)0;
    }

    /// <summary>
    /// Reads a string value from network.
    /// </summary>.
    /// <param name="connType">Type of the conn.</param>
    /// <returns>read value.</returns>
    public string read_str(ConnectionType connType)
    {
        if (this == null)
        {
            return string.Empty;
        }
        // Reads a U4 byte count, then that many UTF-8 bytes. Returns string.Empty when the link is
        // missing, but null when the link cannot read the count or the bytes, so callers need to
        // handle both.
        switch (connType)
        {
            case ConnectionType.CALUTIL:
                if (calutilConn != null)
                {
                    string result = calutilConn.read_str();
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.CALVIEW:
                if (calviewConn != null)
                {
                    string result = calviewConn.read_str();
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.NET2SERIAL:
                if (net2serialConn != null)
                {
                    string result = net2serialConn.read_str();
                    GC.KeepAlive(this);
                    return result;
                }
                break;
        }
        GC.KeepAlive(this);
        return string.Empty;
    }

    /// <summary>
    /// Reads a ChunkFile class from the network.
    /// </summary>
    /// <param name="connType">Type of the conn.</param>
    /// <returns></returns>
    public ChunkFile read_ChunkFileNet(ConnectionType connType)
    {
        if (this == null)
        {
            return new ChunkFile();
        }
        // Reads a string as read_str does and parses it as chunk-file text into a new ChunkFile.
        // Returns null when the link is missing or the read fails.
        switch (connType)
        {
            case ConnectionType.CALUTIL:
                if (calutilConn != null)
                {
                    ChunkFile result = calutilConn.read_ChunkFileNet();
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.CALVIEW:
                if (calviewConn != null)
                {
                    ChunkFile result = calviewConn.read_ChunkFileNet();
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.NET2SERIAL:
                if (net2serialConn != null)
                {
                    ChunkFile result = net2serialConn.read_ChunkFileNet();
                    GC.KeepAlive(this);
                    return result;
                }
                break;
        }
        GC.KeepAlive(this);
        return null;
    }

    /// <summary>
    /// Receives the directory via network.
    /// </summary>
    /// <param name="connType">Type of the conn.</param>
    /// <param name="directory">The directory.</param>
    /// <returns></returns>
    public bool receive_Directory(ConnectionType connType, string directory)
    {
        if (this == null)
        {
            return false;
        }
        // Counterpart of send_Directory. It reads the file count, creates the folder if needed,
        // then reads each entry's name, length and bytes. Each file is written under its bare
        // name, overwriting any file with that name. A count that cannot be read returns false
        // before the folder is created. Otherwise it returns false at the first entry that cannot
        // be read, leaving earlier files in place.
        switch (connType)
        {
            case ConnectionType.CALUTIL:
                if (calutilConn != null)
                {
                    bool result = calutilConn.receive_Directory(directory);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.CALVIEW:
                if (calviewConn != null)
                {
                    bool result = calviewConn.receive_Directory(directory);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
            case ConnectionType.NET2SERIAL:
                if (net2serialConn != null)
                {
                    bool result = net2serialConn.receive_Directory(directory);
                    GC.KeepAlive(this);
                    return result;
                }
                break;
        }
        GC.KeepAlive(this);
        return false;
    }

    #endregion

    // implement IDisposable
    protected virtual void Dispose(bool disposing)
    {
        // Dispose() passes true, so the links are closed and the addresses emptied on an explicit
        // Dispose.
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
