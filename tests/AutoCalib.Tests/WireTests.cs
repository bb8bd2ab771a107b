/*
 * Tests the byte-level send and read calls of NetConnections against a loopback peer that echoes
 * them back, then how connect reports failure and how commands reach a restarted Vision Engine.
 * The first test sends every value before reading any, so the reads must follow the exact order of
 * the sends. Closing the peer then checks the failure value of each read. The other tests go
 * through Wall, which supplies free ports, answers message boxes and runs the engine.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace AutoCalib.Tests
{
    /// <summary>
    /// The wire primitives of NetConnections and the Vision Engine link.
    /// </summary>
    public class WireTests
    {
        /// <summary>
        /// Every call in these tests uses this one connection type; Link sets a port for it alone.
        /// </summary>
        const ConnectionType V = ConnectionType.CALVIEW;

        /// <summary>
        /// A loopback peer that sends back every byte it gets, and closes on a lone 0xEE.
        /// </summary>
        static uint Echo()
        {
            // Port 0 lets the system pick a free port, read back from LocalEndpoint after Start.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            new Thread(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    // Stopping after the first accept means the peer serves exactly one client.
                    listener.Stop();
                    NetworkStream stream = client.GetStream();
                    byte[] buffer = new byte[4096];
                    int n;
                    // The loop ends when the client closes (Read gives 0) or when one read returns
                    // the single byte 0xEE; a 0xEE that arrives with other bytes is echoed like
                    // any data.
                    while ((n = stream.Read(buffer, 0, buffer.Length)) > 0 && !(n == 1 && buffer[0] == 0xEE))
                        stream.Write(buffer, 0, n);
                }
            }) { IsBackground = true }.Start();
            return (uint)((IPEndPoint)listener.LocalEndpoint).Port;
        }

        static NetConnections Link(uint calviewPort)
        {
            // Only the calview port is nonzero, so this connection type is the only one the tests
            // can open.
            return new NetConnections("127.0.0.1", "127.0.0.1", "127.0.0.1", "", 0, calviewPort, 0);
        }

        [Fact]
        public void EveryPrimitiveComesBackAsSentIncludingAChunkFileAndADirectory()
        {
            string from = Path.Combine(Path.GetTempPath(), "wire-" + Guid.NewGuid().ToString("N"));
            string to = from + "-back";
            Directory.CreateDirectory(from);
            // a.bin holds the bytes 0 to 255, so every byte value crosses the wire.
            File.WriteAllBytes(Path.Combine(from, "a.bin"), Enumerable.Range(0, 256).Select(i => (byte)i).ToArray());
            File.WriteAllText(Path.Combine(from, "b.txt"), "Bild ü");
            ChunkFile chunkfile = new ChunkFile();
            ChunkBlock block = new ChunkBlock("calview", 2);
            block.addOption("name", "Wall ü", 0);
            block.addOption("Inputs", new int[] { 3, -1 }, VmmlType.VMML_STRING);
            chunkfile.addBlock(block);
            NetConnections net = Link(Echo());
            try
            {
                Assert.True(net.connect(V, true));
                // The && chain stops at the first send that returns false, which fails the assert.
                Assert.True(net.send_U4(V, 0x04030201) && net.send_str(V, "ü") && net.send_F4(V, 1.5f)
                    && net.send_V2F(V, new double[] { 0.25, -2 }) && net.send_V4F(V, new double[] { 1, 2, 3, 4 })
                    && net.send_U1(V, 200) && net.send_ChunkFileNet(V, chunkfile)
                    && net.send_ChunkFile(V, chunkfile, "autocalib.cfg") && net.send_Directory(V, from));

                // little-endian, a string as its UTF-8 byte count and bytes
                Assert.Equal(new byte[] { 1, 2, 3, 4, 2, 0, 0, 0, 0xC3, 0xBC }, Enumerable.Range(0, 10).Select(i => net.read_U1(V)));
                // Floats come back as raw U4 words; the doubles sent by send_V2F and send_V4F come
                // back as 4-byte singles, e.g. 0.25 and -2.
                Assert.Equal(new[] { 1.5f, 0.25f, -2f, 1f, 2f, 3f, 4f },
                    Enumerable.Range(0, 7).Select(i => BitConverter.ToSingle(BitConverter.GetBytes(net.read_U4(V)), 0)));
                Assert.Equal(200, net.read_U1(V));
                // send_ChunkFileNet writes the chunk file as one string in its text form; an
                // option with several values is written as name:count followed by the values.
                string text = "[calview 2]\nname Wall ü\nInputs:2 3 -1\n";
                Assert.Equal(text, net.read_str(V));
                // send_ChunkFile writes the file name first, then the block data that
                // read_ChunkFileNet parses.
                Assert.Equal("autocalib.cfg", net.read_str(V));
                ChunkFile back = net.read_ChunkFileNet(V);
                int[] inputs = null;
                Assert.True(back.getBlock("calview", 2).getOption("Inputs", ref inputs));
                Assert.Equal(new[] { 3, -1 }, inputs);

                // receive_Directory reads back what send_Directory wrote and recreates its files
                // under the new directory.
                Assert.True(net.receive_Directory(V, to));
                Assert.Equal(new[] { "a.bin", "b.txt" }, Directory.GetFiles(to).Select(Path.GetFileName).OrderBy(n => n));
                Assert.Equal(File.ReadAllBytes(Path.Combine(from, "a.bin")), File.ReadAllBytes(Path.Combine(to, "a.bin")));
                Assert.Equal("Bild ü", File.ReadAllText(Path.Combine(to, "b.txt")));

                // the peer closes: the reads give their failure values
                net.send_U1(V, 0xEE);
                // Once the peer has closed, read_U4 gives UInt32.MaxValue, read_str gives null and
                // receive_Directory gives false.
                Assert.Equal(UInt32.MaxValue, net.read_U4(V));
                Assert.Null(net.read_str(V));
                Assert.False(net.receive_Directory(V, to));
            }
            finally
            {
                net.disconnect(V);
                Directory.Delete(from, true);
                if (Directory.Exists(to))
                    Directory.Delete(to, true);
            }
        }

        [Fact]
        public void AFailedConnectIsReportedUnlessSilent()
        {
            // Nothing listens on this port, so every connect attempt fails.
            uint port = Wall.FreePort();
            NetConnections net = Link(port);
            Func<string> box = Wall.AnswerMessageBox("OK");
            Assert.False(net.connect(V, true));
            // The pause leaves time for a message box to appear if the first connect had raised
            // one.
            Module1.mySleep(200);
            Assert.Null(box());
            // With false the failure is reported in a box that names the host and port.
            Assert.False(net.connect(V, false));
            Assert.Contains("No network connection to 127.0.0.1:" + port, box());
        }

        [Fact]
        public void CommandsReachTheVisionEngineAgainAfterItRestarted()
        {
            using (Wall wall = new Wall(openWindow: false))
            {
                wall.Aconf.netCommands.blankScreen();
                wall.Saw("CALVIEW BLANK -> blanked");
                wall.Engine.Stop(); // it closes the link; the next command goes out on a new one
                // The new server uses the same settings file and data directory as the stopped
                // engine.
                VisionEngine.Server again = new VisionEngine.Server(wall.SettingsFile, Path.Combine(wall.Dir, "vedata"));
                again.Start();
                try
                {
                    wall.Aconf.netCommands.unblankScreen();
                    // The wait lasts at most 5000 ms for the engine to log the unblank.
                    Assert.True(again.WaitForLine("CALVIEW UNBLANK -> not blanked", 5000));
                }
                finally
                {
                    // Stopping in finally keeps the second server from running on after a failed
                    // assert.
                    again.Stop();
                }
            }
        }
    }
}
