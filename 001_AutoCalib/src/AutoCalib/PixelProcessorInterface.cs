/*
 * Wraps one networked processing unit, identified by an IP string and a MAC byte array, and holds
 * up to three simple_net_connection objects built from its ports. Every public operation takes a
 * ConnectionType and chooses a connection: CONNECTION_CALUTIL selects the calutil connection, and
 * every other value selects the calview connection. The call and its arguments are then forwarded
 * unchanged to that connection. When the chosen connection was never built because its port was 0,
 * the operation does nothing and returns false, 0 or a null pointer, depending on its return type.
 * No field of this class is reassigned after construction, so any socket state lives inside the
 * connection objects.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

using System.Xml.Serialization;

using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Net.Sockets;

namespace AutoCalib
{
    /// <summary>
    /// Chooses which of a processor's connections a call uses. The routing code tests only for
    /// CONNECTION_CALUTIL, so CONNECTION_CALVIEW and any other value cast to this type all reach
    /// the calview connection.
    /// </summary>
    public enum ConnectionType
    {
        CONNECTION_CALUTIL = 0,
        CONNECTION_CALVIEW
    }

    public class pixel_processor
    {
        /// <summary>
        /// These are private copies made in the constructor, so later changes to the caller's MAC
        /// array do not reach this object.
        /// </summary>
        private String IP;
        private byte[] MAC;
        /// <summary>
        /// A port of 0 means that connection is not wanted, and the constructor leaves the matching
        /// connection field null.
        /// </summary>
        private UInt32 calutilPort;
        private UInt32 calviewPort;
        private UInt32 net2serialPort;

        /// <summary>
        /// Each of these stays null unless its port is above 0, and every forwarding method checks
        /// for null before calling through.
        /// </summary>
        private simple_net_connection calviewConn = null;
        private simple_net_connection calutilConn = null;
        private simple_net_connection net2serialConn = null;

        /// <summary>
        /// A null MAC throws at MAC.Length, and a null IP throws at String.Copy, so nothing is
        /// stored in either case. Each connection is built from this.IP rather than the parameter,
        /// which is why the copy is taken first.
        /// </summary>
        unsafe public pixel_processor(String IP, byte[] MAC, UInt32 calutilPort, UInt32 calviewPort, UInt32 net2serialPort)
        {
            this.IP = String.Copy(IP);
            int macLength = MAC.Length;
            byte[] macCopy = new byte[macLength];
            // All bytes are copied, so a 6-byte MAC gives a new 6-byte array that is independent
            // of the caller's array.
            Array.Copy(MAC, macCopy, macLength);
            this.MAC = macCopy;
            this.calutilPort = calutilPort;
            this.calviewPort = calviewPort;
            this.net2serialPort = net2serialPort;

            // UInt32 cannot be negative, so this is a nonzero test. For example, port 5000 builds
            // calutilConn, while port 0 leaves it null, and then every CONNECTION_CALUTIL call
            // returns its failure value.
            if (calutilPort > 0)
                calutilConn = new simple_net_connection(this.IP, calutilPort);
            else
                calutilConn = null;

            if (calviewPort > 0)
                calviewConn = new simple_net_connection(this.IP, calviewPort);
            else
                calviewConn = null;

            if (net2serialPort > 0)
                net2serialConn = new simple_net_connection(this.IP, net2serialPort);
            else
                net2serialConn = null;
        }

        #region Check_Connection
        /// <summary>
        /// Returns the chosen connection's probe result for the given timeout, or false when that
        /// connection was not built. The return value alone cannot tell these two cases apart.
        /// </summary>
        unsafe public bool check_connection(ConnectionType connType, UInt32 timeout)
        {
            if (this != null)
            {
                if (connType == ConnectionType.CONNECTION_CALUTIL)
                {
                    if (this.calutilConn != null)
                        return this.calutilConn.check_connection(timeout);
                }
                else
                {
                    if (this.calviewConn != null)
                        return this.calviewConn.check_connection(timeout);
                }
            }
            return false;
        }
        #endregion /* Check_Connection */


        #region Connect
        /// <summary>
        /// Forwards to reconnect with silentMode, so connecting always goes through the
        /// connection's reconnect path. The U1 attribute marshals the flag as a single byte when
        /// this method is reached through interop.
        /// </summary>
        unsafe public bool connect(ConnectionType connType, [In, MarshalAs(UnmanagedType.U1)] bool silentMode)
        {
            if (this != null)
            {
                if (connType == ConnectionType.CONNECTION_CALUTIL)
                {
                    if (this.calutilConn != null)
                        return this.calutilConn.reconnect(silentMode);
                }
                else
                {
                    if (this.calviewConn != null)
                        return this.calviewConn.reconnect(silentMode);
                }
            }
            return false;
        }

        /// <summary>
        /// Passes silentMode as false.
        /// </summary>
        unsafe public bool connect(ConnectionType connType)
        {
            return this.connect(connType, false);
        }
        #endregion /* Connect */

        /* -------------------------------------- */

        #region Disconnect
        unsafe public bool disconnect(ConnectionType connType)
        {
            if (this != null)
            {
                // Only the selected connection is closed, so a caller that opened both calutil and
                // calview must call this once for each ConnectionType.
                if (connType == ConnectionType.CONNECTION_CALUTIL)
                {
                    if (this.calutilConn != null)
                        return this.calutilConn.disconnect();
                }
                else
                {
                    if (this.calviewConn != null)
                        return this.calviewConn.disconnect();
                }
            }
            return false;
        }
        #endregion /* Disconnect */

        /* -------------------------------------- */

        #region Handle_Net_I/O_Commands
        unsafe public bool send_U4(ConnectionType connType, UInt32 value)
        {
            if (this != null)
            {
                // The UInt32 is passed through as is. The result is the connection's own send
                // result, or false when the connection is missing.
                if (connType == ConnectionType.CONNECTION_CALUTIL)
                {
                    if (this.calutilConn != null)
                        return this.calutilConn.send_U4(value);
                }
                else
                {
                    if (this.calviewConn != null)
                        return this.calviewConn.send_U4(value);
                }
            }
            return false;
        }


        /// <summary>
        /// The sbyte** lets the connection hand back a string pointer through str, while the UInt32
        /// result is returned directly. When the connection is missing, 0 is returned and str is
        /// left untouched.
        /// </summary>
        unsafe public UInt32 read_str(ConnectionType connType, sbyte** str)
        {
            if (this != null)
            {
                if (connType == ConnectionType.CONNECTION_CALUTIL)
                {
                    if (this.calutilConn != null)
                        return this.calutilConn.read_str(str);
                }
                else
                {
                    if (this.calviewConn != null)
                        return this.calviewConn.read_str(str);
                }
            }
            return 0;
        }


        /// <summary>
        /// The raw pointer is passed on without being checked or copied here.
        /// </summary>
        unsafe public bool send_str(ConnectionType connType, sbyte* str)
        {
            if (this != null)
            {
                if (connType == ConnectionType.CONNECTION_CALUTIL)
                {
                    if (this.calutilConn != null)
                        return this.calutilConn.send_str(str);
                }
                else
                {
                    if (this.calviewConn != null)
                        return this.calviewConn.send_str(str);
                }
            }
            return false;
        }

        /// <summary>
        /// Returns 0 when the connection is missing, which is the same value a real read of 0 would
        /// give. Callers that need to detect absence can use check_connection or the port instead.
        /// </summary>
        unsafe public UInt32 read_U4(ConnectionType connType)
        {
            if (this != null)
            {
                if (connType == ConnectionType.CONNECTION_CALUTIL)
                {
                    if (this.calutilConn != null)
                        return this.calutilConn.read_U4();
                }
                else
                {
                    if (this.calviewConn != null)
                        return this.calviewConn.read_U4();
                }
            }
            return 0;
        }

        /// <summary>
        /// values is not read here, so how many floats are taken from it is left to the connection.
        /// </summary>
        unsafe public bool send_V2F(ConnectionType connType, float* values)
        {
            if (this != null)
            {
                if (connType == ConnectionType.CONNECTION_CALUTIL)
                {
                    if (this.calutilConn != null)
                        return this.calutilConn.send_V2F(values);
                }
                else
                {
                    if (this.calviewConn != null)
                        return this.calviewConn.send_V2F(values);
                }
            }
            return false;
        }

        /// <summary>
        /// Same routing as send_V2F, with the pointer again passed on unread.
        /// </summary>
        unsafe public bool send_V4F(ConnectionType connType, float* values)
        {
            if (this != null)
            {
                if (connType == ConnectionType.CONNECTION_CALUTIL)
                {
                    if (this.calutilConn != null)
                        return this.calutilConn.send_V4F(values);
                }
                else
                {
                    if (this.calviewConn != null)
                        return this.calviewConn.send_V4F(values);
                }
            }
            return false;
        }

        /// <summary>
        /// The float is passed by value, so nothing here depends on caller memory.
        /// </summary>
        unsafe public bool send_F4(ConnectionType connType, float value)
        {
            if (this != null)
            {
                if (connType == ConnectionType.CONNECTION_CALUTIL)
                {
                    if (this.calutilConn != null)
                        return this.calutilConn.send_F4(value);
                }
                else
                {
                    if (this.calviewConn != null)
                        return this.calviewConn.send_F4(value);
                }
            }
            return false;
        }
        #endregion /* Handle_Net_I/O_Commands */

        /* -------------------------------------- */

        #region Handle_ChunkFile_IO_Commands
        unsafe public bool send_ChunkFileNetBlock(ConnectionType connType, CRChunkBlock_s* block)
        {
            if (this != null)
            {
                // The block pointer is forwarded unchanged, and false is returned when no
                // connection exists for the chosen type.
                if (connType == ConnectionType.CONNECTION_CALUTIL)
                {
                    if (this.calutilConn != null)
                        return this.calutilConn.send_ChunkFileNetBlock(block);
                }
                else
                {
                    if (this.calviewConn != null)
                        return this.calviewConn.send_ChunkFileNetBlock(block);
                }
            }
            return false;
        }

        unsafe public CRChunkFile_s* read_ChunkFileNet(ConnectionType connType)
        {
            if (this != null)
            {
                // A null pointer comes back when the connection is missing, so callers must test
                // for null before dereferencing the result.
                if (connType == ConnectionType.CONNECTION_CALUTIL)
                {
                    if (this.calutilConn != null)
                        return this.calutilConn.read_ChunkFileNet();
                }
                else
                {
                    if (this.calviewConn != null)
                        return this.calviewConn.read_ChunkFileNet();
                }
            }
            return null;
        }

        unsafe public bool send_ChunkFileNet(ConnectionType connType, CRChunkFile_s* chunkfile)
        {
            if (this != null)
            {
                // The whole chunk file pointer is forwarded, and false is returned when the
                // connection is missing.
                if (connType == ConnectionType.CONNECTION_CALUTIL)
                {
                    if (this.calutilConn != null)
                        return this.calutilConn.send_ChunkFileNet(chunkfile);
                }
                else
                {
                    if (this.calviewConn != null)
                        return this.calviewConn.send_ChunkFileNet(chunkfile);
                }
            }
            return false;
        }

        unsafe public bool send_ChunkFile(ConnectionType connType, CRChunkFile_s* chunkfile, sbyte* filename)
        {
            if (this != null)
            {
                // Both the chunk file and the filename pointers are forwarded together to the same
                // connection.
                if (connType == ConnectionType.CONNECTION_CALUTIL)
                {
                    if (this.calutilConn != null)
                        return this.calutilConn.send_ChunkFile(chunkfile, filename);
                }
                else
                {
                    if (this.calviewConn != null)
                        return this.calviewConn.send_ChunkFile(chunkfile, filename);
                }
            }
            return false;
        }

        unsafe public bool send_Directory(ConnectionType connType, sbyte* directory)
        {
            if (this != null)
            {
                // The directory pointer is passed on unread, and false is returned when the
                // connection is missing.
                if (connType == ConnectionType.CONNECTION_CALUTIL)
                {
                    if (this.calutilConn != null)
                        return this.calutilConn.send_Directory(directory);
                }
                else
                {
                    if (this.calviewConn != null)
                        return this.calviewConn.send_Directory(directory);
                }
            }
            return false;
        }

        unsafe public bool receive_Directory(ConnectionType connType, sbyte* directory)
        {
            if (this != null)
            {
                // The directory is passed as an input pointer, just as in send_Directory.
                if (connType == ConnectionType.CONNECTION_CALUTIL)
                {
                    if (this.calutilConn != null)
                        return this.calutilConn.receive_Directory(directory);
                }
                else
                {
                    if (this.calviewConn != null)
                        return this.calviewConn.receive_Directory(directory);
                }
            }
            return false;
        }
        #endregion /* Handle_ChunkFile_IO_Commands*/

        /* -------------------------------------- */

        #region Misc
        public bool check_for_data(ConnectionType connType)
        {
            if (this != null)
            {
                // This method uses no pointers, so it can be called without an unsafe context.
                if (connType == ConnectionType.CONNECTION_CALUTIL)
                {
                    if (this.calutilConn != null)
                        return this.calutilConn.check_for_data();
                }
                else
                {
                    if (this.calviewConn != null)
                        return this.calviewConn.check_for_data();
                }
            }
            return false;
        }
        #endregion /* Misc */
    }
}
