/*
 * Represents a whole installation made of several pixel_processor objects and projectors, with its
 * configuration pointers and settings held in public fields. Its network methods send a single
 * call to the first numPixelprocessors entries of pixelprocessors, in index order. The results are
 * combined with a logical AND that stops calling further processors after the first failure. The
 * read, directory and data-check methods talk only to pixelprocessors[0]. pixelprocessors must be
 * filled and numPixelprocessors set before any of these methods is called.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Net.Sockets;

namespace AutoCalib
{
#region CLASSES_IN_CPP
    #region PIXELPROSCESSOR
    public class vrwall
    {

        #region PUBLIC_FINALIZE_MEMBERS
        /// <summary>
        /// These unmanaged pointers start null, and no code in this class allocates or frees them.
        /// </summary>
        unsafe public sbyte* configFileName = null;
        unsafe public CRChunkFile_s* cf = null;
        unsafe public CRChunkBlock_s* configBlock = null;
        unsafe public CRChunkBlock_s* frontendBlock = null;
        unsafe public CRChunkBlock_s*[] projectorBlocks = null;
        unsafe public CRChunkBlock_s* detectionBlock = null;
        unsafe public CRChunkBlock_s* cameraBlock = null;
        // ---------------------------------------- //
        public String logfilename;
        public String currentDirectory;
        public String ServicePIN;
        public String ProjPIN;
        public String CalibPIN;
        public String SavePresetsPIN;

        public bool has_WoL;
        public UInt32 has_ARM;
        public int has_WLAN;
        public String WLAN_AP_IP;

        public String[] Presets;
        public double[] wall_res;
        public int selectedVC;
        unsafe public sbyte*[] ViewConfigs;

        public System.DateTime bootstarttime;

        public String CalibMode;

        public int DTPort;
        unsafe public sbyte* DTIP;

        public byte[][] CustomerMacs;
        public bool PP_alive;
        public bool NET_alive;
        public bool PROJECTORS_alive;

        public int ping_timeout;
        public int ping_interval;
        // ---------------------------------------- //
        public UInt32 MaxFailCount;
        public UInt32 MaxFailCountWarning;
        public Int16 powerstate;
        public Int16 standbyState;
        public Int16 freezeState;
        public int numCustomerMacs;
        public int numCustomerIPs;
        public int numCustomerUAs;
        public String[] CustomerIPs;
        public String[] CustomerUAs;
        public int[] toggleStereo;
        public int[] toggleViewMode;
        public int[] tempToggleStereo;
        public int[] tempToggleViewMode;
        public int togglesAreTemp;
        public int current_viewMode;
        /// <summary>
        /// Sets the bound of every fan-out loop. A value of 0 makes those loops return true without
        /// contacting anything.
        /// </summary>
        public int numPixelprocessors;

        /// <summary>
        /// Must hold at least numPixelprocessors non-null entries, because the loops call through
        /// each index up to numPixelprocessors - 1. Element 0 is the only target for reads.
        /// </summary>
        public pixel_processor[] pixelprocessors;

        public String CUIP;
        public String CVIP;
        unsafe public sbyte* CUIPchars;
        unsafe public sbyte* CVIPchars;

        public int calutil_port;
        public int calview_port;

        // ---------------------------------------- //
        public byte[] PPmac;

        public int networkTimeout;
        // ---------------------------------------- //

        //projectors
        public int numProjs;
        public int numProjectorIPs;
        public String[] ProjectorIPs;
        public UInt32[] alignment;

        public projector[] projectors;


        public UInt32 m;
        public UInt32 n;
        public UInt32 linewidth;
        public int threshold;
        public int templatedetection;
        public int separation;
        public double cutoff;

        // ---------------------------------------- //

        public String CamModel;
        public int CamCaptureMode;
        public int CamQualityMode;
        public UInt32[] CamResolution;
        public UInt32[] CamMargin;
        public double[] CamFocalLength;
        public double[] CamCenter;
        public double[] CamDistortion;

        public bool CamLegacyFocusMode;
        public bool CamLog;
        public String CamLogfile;

        // ---------------------------------------- //

        unsafe public sbyte* pictureViewerPath2D;
        unsafe public sbyte* pictureViewerPath3D;
        public int pictureViewerIs3D;
        #endregion /* PUBLIC_FINALIZE_MEMBERS */

        // ----------- functions -------------- //

        #region Check_Connection
        unsafe public bool check_connection(ConnectionType connType, UInt32 timeout)
        {
            int i;

            // answer starts true, so with no processors this reports success. Example with three
            // processors where index 1 fails: index 0 is probed, index 1 returns false, and index
            // 2 is never probed because && short-circuits, so the result is false.
            bool answer = true;

            for (i = 0; i < numPixelprocessors; i++)
            {
                answer = (bool)
                    ((answer == true &&
                        (this.pixelprocessors[i].check_connection(connType, timeout) == true))
                    ? true : false);
            }

            return answer;
        }
        #endregion /* Check_Connection */


        #region Connect
        unsafe public bool connect(ConnectionType connType, [In, MarshalAs(UnmanagedType.U1)] bool silentMode)
        {
            int i;

            bool answer = true;

            for (i = 0; i < numPixelprocessors; i++)
            {
                // A failed connect stops the loop, so earlier processors stay connected, later
                // ones are never tried, and nothing is rolled back.
                answer = (bool)
                    ((answer == true &&
                        (this.pixelprocessors[i].connect(connType, silentMode) == true))
                    ? true : false);
            }
            return answer;
        }

        unsafe public bool connect(ConnectionType connType)
        {
            // Passes silentMode as false to every processor.
            return this.connect(connType, false);
        }
        #endregion /* Connect */


        /* -------------------------------------- */


        #region Disconnect
        unsafe public bool disconnect(ConnectionType connType)
        {
            int i;

            bool answer = true;
            for (i = 0; i < numPixelprocessors; i++)
            {
                // A processor's disconnect fails here only when it lacks the chosen connection,
                // and that stops the loop, leaving later processors connected.
                answer = (bool)
                    ((answer == true &&
                        (this.pixelprocessors[i].disconnect(connType) == true))
                    ? true : false);
            }
            return answer;
        }
        #endregion /* Disconnect */


        /* -------------------------------------- */
        #region Handle_Net_I/O_Commands
        unsafe public bool send_U4(ConnectionType connType, UInt32 value)
        {
            int i;

            bool answer = true;
            for (i = 0; i < numPixelprocessors; i++)
            {
                // Every processor receives the same value in order. A false from one stops
                // delivery to the rest, so some processors may already hold the value when false
                // is returned.
                answer = (bool)
                    ((answer == true &&
                        (this.pixelprocessors[i].send_U4(connType, value) == true))
                    ? true : false);
            }
            return answer;
        }

        unsafe public UInt32 read_str(ConnectionType connType, sbyte** str)
        {
            // Reads from the first processor only. This throws IndexOutOfRangeException when
            // pixelprocessors is empty, whatever numPixelprocessors says.
            return this.pixelprocessors[0].read_str(connType, str);
        }


        unsafe public bool send_str(ConnectionType connType, sbyte* str)
        {
            int i;
            bool answer = true;

            for (i = 0; i < numPixelprocessors; i++)
            {
                // The parentheses differ from the other loops, but ?: binds more loosely than &&,
                // so the condition is the whole && expression and the result is the same.
                answer = (bool)
                    ((answer == true) &&
                        (this.pixelprocessors[i].send_str(connType, str) == true)
                    ? true : false);
            }
            return answer;
        }

        unsafe public bool send_sysStr(ConnectionType connType, String sysStr)
        {
            int i;

            bool answer = true;
            // The managed string is converted once, and that one native pointer is reused for
            // every processor.
            sbyte* s = (sbyte*)Code.SystemStringToCharString(sysStr);
            if (s != null)
            {
                for (i = 0; i < numPixelprocessors; i++)
                {
                    answer = (bool)
                        ((answer == true) &&
                            (this.pixelprocessors[i].send_str(connType, s) == true)
                        ? true : false);
                }
                return answer;
            }
            // Reached only when conversion gives null, in which case no processor is contacted.
            return false;
        }

        unsafe public UInt32 read_U4(ConnectionType connType)
        {
            // Only the first processor is read. With calutilPort 0 on that processor, a
            // CONNECTION_CALUTIL read returns 0.
            return this.pixelprocessors[0].read_U4(connType);
        }

        unsafe public bool send_V2F(ConnectionType connType, float* values)
        {
            int i;

            bool answer = true;
            for (i = 0; i < numPixelprocessors; i++)
            {
                // The same pointer goes to each processor in turn, with the same
                // stop-on-first-failure behaviour.
                answer = (bool)
                    ((answer == true &&
                        (this.pixelprocessors[i].send_V2F(connType, values) == true))
                    ? true : false);
            }
            return answer;
        }

        unsafe public bool send_V4F(ConnectionType connType, float* values)
        {
            int i;

            bool answer = true;
            for (i = 0; i < numPixelprocessors; i++)
            {
                // Same fan-out as send_V2F, with the pointer shared by all processors.
                answer = (bool)
                    ((answer == true &&
                        (this.pixelprocessors[i].send_V4F(connType, values) == true))
                    ? true : false);
            }
            return answer;
        }

        unsafe public bool send_F4(ConnectionType connType, float value)
        {
            int i;
            bool answer = true;

            for (i = 0; i < numPixelprocessors; i++)
            {
                // The float is passed by value to each processor until one reports false.
                answer = (bool)
                    ((answer == true) &&
                        (this.pixelprocessors[i].send_F4(connType, value) == true)
                    ? true : false);
            }
            return answer;
        }
        #endregion /* Handle_Net_I/O_Commands */


        /* -------------------------------------- */


        #region Handle_ChunkFile_IO_Commands
        unsafe public bool send_ChunkFileNetBlock(ConnectionType connType, CRChunkBlock_s* block)
        {
            int i;

            bool answer = true;
            for (i = 0; i < numPixelprocessors; i++)
            {
                // One block pointer is sent to every processor in index order, and a failure stops
                // the remaining sends.
                answer = (bool)
                    ((answer == true &&
                        (this.pixelprocessors[i].send_ChunkFileNetBlock(connType, block) == true))
                    ? true : false);
            }

            return answer;
        }

        unsafe public CRChunkFile_s* read_ChunkFileNet(ConnectionType connType)
        {
            // The chunk file comes from the first processor alone, and it is null when that
            // processor lacks the chosen connection.
            return this.pixelprocessors[0].read_ChunkFileNet(connType);
        }

        unsafe public bool send_ChunkFileNet(ConnectionType connType, CRChunkFile_s* chunkfile)
        {
            int i;

            bool answer = true;
            for (i = 0; i < numPixelprocessors; i++)
            {
                // The same chunk file pointer is sent to each processor until one fails.
                answer = (bool)
                    ((answer == true &&
                        (this.pixelprocessors[i].send_ChunkFileNet(connType, chunkfile) == true))
                    ? true : false);
            }
            return answer;
        }

        unsafe public bool send_ChunkFile(ConnectionType connType, CRChunkFile_s* chunkfile, sbyte* filename)
        {
            int i;

            bool answer = true;
            for (i = 0; i < numPixelprocessors; i++)
            {
                // Each processor gets the same chunk file and filename pointers, and the loop
                // stops at the first false.
                answer = (bool)
                    ((answer == true &&
                        (this.pixelprocessors[i].send_ChunkFile(connType, chunkfile, filename) == true))
                    ? true : false);
            }
            return answer;
        }

        unsafe public bool send_Directory(ConnectionType connType, sbyte* directory)
        {
            int i = 0;
            int answer;

            // Unlike the other send methods, only pixelprocessors[0] receives the directory. The
            // int round trip turns its bool into 1 or 0 and back, so the result equals that
            // processor's answer.
            answer = (bool)(this.pixelprocessors[i].send_Directory(connType, directory) == true ? true : false) ? 1 : 0;
            return answer == 1;
        }

        unsafe public bool receive_Directory(ConnectionType connType, sbyte* directory)
        {
            // The directory is received from the first processor only.
            return this.pixelprocessors[0].receive_Directory(connType, directory);
        }
        #endregion /* Handle_ChunkFile_IO_Commands */


        /* -------------------------------------- */


        #region Misc
        public bool check_for_data(ConnectionType connType)
        {
            // Only the first processor is polled, so data waiting on any other processor is not
            // reported.
            return this.pixelprocessors[0].check_for_data(connType);
        }
        #endregion /* Misc */

    }
    #endregion /* PIXELPROSCESSOR */
#endregion /* CLASSES_IN_CPP */
}
