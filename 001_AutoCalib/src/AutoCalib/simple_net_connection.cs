/*
 * Holds the address, port and socket handle of one network link, and provides a liveness probe, a
 * reconnect shortcut, a connection test and disconnect. The socket field uses UInt32.MaxValue to
 * mean that no socket is open. is_connected and disconnect both rely on that value.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Net.Sockets;

namespace AutoCalib
{
    partial class simple_net_connection
    {
        public String ip;
        public UInt32 port;

        unsafe public sbyte* ipString;
        unsafe public sbyte* portString;

        /// <summary>
        /// Starts at the no-socket value, so a new object reports that it is not connected.
        /// </summary>
        public UInt32 socket = UInt32.MaxValue;

        unsafe public cr_simple_net_op_t* op;

        // --------------------------------

        #region Check_Connection
        unsafe public bool check_connection(UInt32 timeout)
        {
            TcpClient checkClient = null;
            try
            {
                checkClient = new TcpClient();

                // This opens a separate TcpClient used only for the probe, and it never touches
                // the socket field.
                IAsyncResult result = checkClient.BeginConnect(ip, (int)port, new AsyncCallback(Code.check_connection_callback), checkClient);
                TimeSpan span = TimeSpan.FromSeconds(timeout);
                // Waits at most timeout seconds. A timeout of 0 checks the attempt once without
                // waiting, so the result is likely false.
                result.AsyncWaitHandle.WaitOne(span);

                if (!checkClient.Connected)
                {
                    checkClient.Close();
                    return false;
                }

                checkClient.Close();
                return true;
            }
            catch (Exception e)
            {
                if (checkClient != null)
                    checkClient.Close();
            }
            return false;
        }
        #endregion /* Check_Connection */

        #region Reconnect
        public bool reconnect()
        {
            return this.reconnect(false);
        }
        #endregion /* Reconnect */

        #region Connected?
        public bool is_connected()
        {
            if (this != null)
            {
                return (bool)(socket == UInt32.MaxValue ? false : true);
            }
            return false;
        }
        #endregion /* Connected? */

        #region Disconnect
        unsafe public bool disconnect()
        {
            if (this != null)
            {
                UInt32 s = socket;
                if (s != UInt32.MaxValue)
                    Code.cr_simple_net_close(s);

                // Reset after closing, so a second disconnect skips the close call and still
                // returns true.
                socket = UInt32.MaxValue;

                return true;
            }
            return false;
        }
        #endregion /* Disconnect */
    }
}
