using System;
using System.Net.Sockets;

internal partial class SimpleNetConnection : IDisposable
{
    private string ip;
    private uint port;

    private unsafe sbyte* ipString;
    private unsafe sbyte* portString;

    private uint socket;

    private unsafe cr_simple_net_op_t* op;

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

        // Frees the unmanaged copies of the address and port. These pointers must not be used
        // after release.
        Module1.free(ipString);
        Module1.free(portString);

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
    /// silentMode is not passed on: connect() always calls connect(true). The result is true only
    /// if a socket is marked open after the reconnect.
    /// </summary>
    public bool reconnect(bool silentMode)
    {
        if (this != null)
        {
            disconnect();
            connect();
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
