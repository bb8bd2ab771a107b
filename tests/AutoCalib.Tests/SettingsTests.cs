/*
 * Exercises the program as it starts, through the Wall fixture: the shipped settings shown in the
 * main window, a settings save and reload, and the ping counting that marks a device down or up.
 * Tests that open the window wait with Wall.Until, which keeps the message loop running, before
 * checking state that asynchronous pings set.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace AutoCalib.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void TheWindowShowsTheShippedSettings()
        {
            using (Wall wall = new Wall())
            {
                MainWindow w = wall.Window;
                // Nine view buttons, four of them with empty text, in the order the settings list
                // them.
                Assert.Equal(new[] { "Wall_3D", "Wall_2D", "Left_Right", "Cinema", "", "", "", "", "Picture Viewer" },
                    w.vcbuttons.Select(b => b.Text));
                Assert.True(w.buttonPreset4.Enabled);
                Assert.False(w.buttonPreset5.Enabled);
                // Eight projector boxes, of which only the first four are shown.
                Assert.Equal(new[] { true, true, true, true, false, false, false, false }, w.ProjBoxes.Select(b => b.Visible));
                Assert.Equal(new[] { "127.0.0.11", "127.0.0.12", "127.0.0.13", "127.0.0.14", "127.0.0.1", "127.0.0.21" }, w.ips_to_ping);

                // every device answers: the system shows as running
                Wall.Until(() => w.deviceButtonState.All(s => s == 1) && wall.Aconf.powerstate == 1);
                // Lets the message loop run for 300 ms so the window has updated its colours
                // before they are read.
                Module1.mySleep(300);
                Assert.Equal(Color.Green, w.buttonPower.BackColor);
                Assert.True(w.buttonMediaControl.Enabled);
            }
        }

        [Fact]
        public void ASavedToggleIsReadBackAtTheNextStart()
        {
            using (Wall wall = new Wall(openWindow: false))
            {
                wall.Aconf.toggleStereo[2] = 1;
                wall.Aconf.toggleViewMode[8] = 3;
                // Calling both updates before the save puts the changed toggles into the data that
                // gets written.
                wall.Aconf.updateStereoToggle();
                wall.Aconf.updateViewConfigToggle();
                Assert.True(wall.Aconf.chunkFile.saveToCRChunkFile());

                // A second VRWall reading the same file acts as the next start of the program.
                VRWall next = new VRWall(wall.SettingsFile);
                Assert.Equal(new[] { 0, 0, 1, 0, 0, 0, 0, 0, 0 }, next.toggleStereo);
                Assert.Equal(3, next.toggleViewMode[8]);
                Assert.Equal(next.toggleStereo, next.tempToggleStereo);
                Assert.Equal(wall.Aconf.projectorIPs, next.projectorIPs);
            }
        }

        // A ping that gets no answer, as Mono reports it when the packet cannot leave: no
        // error and no reply.
        static PingCompletedEventArgs Failed(int idx)
        {
            // The event args have no public constructor, so one with four parameters is found by
            // reflection.
            ConstructorInfo ctor = typeof(PingCompletedEventArgs).GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance)
                .First(c => c.GetParameters().Length == 4);
            return (PingCompletedEventArgs)ctor.Invoke(new object[] { null, false, idx, null });
        }

        [Fact]
        public void AProjectorIsDownAfterMaxFailCountMissedPingsAndUpAtTheNextAnswer()
        {
            using (Wall wall = new Wall())
            {
                MainWindow w = wall.Window;
                Wall.Until(() => w.deviceButtonState.All(s => s == 1));
                // With the timer stopped, only the hand-fed callbacks below change the fail
                // counter; the sleep lets replies already in flight arrive first.
                w.timerStateRequest.Stop();
                Module1.mySleep(600);

                // With MaxFailCount 3, two misses leave the device up and the third one marks it
                // down.
                for (int i = 1; i < wall.Aconf.MaxFailCount; i++)
                    w.async_PingCompletedCallback(null, Failed(1));
                Assert.Equal(1, w.deviceButtonState[1]);
                w.async_PingCompletedCallback(null, Failed(1));
                Assert.Equal(0, w.deviceButtonState[1]);

                w.UpdateSystemState();
                Assert.False(wall.Aconf.Projectors_Alive);
                Assert.Equal(Color.Orange, w.buttonPower.BackColor);

                w.async_ping(w.ips_to_ping[1], 1);
                Wall.Until(() => w.deviceButtonState[1] == 1);
                Assert.Equal(0u, w.ping_failcounters[1]);
            }
        }
    }
}
