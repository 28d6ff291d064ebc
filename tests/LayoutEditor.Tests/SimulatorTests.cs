/*
 * Integration tests that start the simulator host on loopback, connect InsimCore and a Form1 to it
 * once in the static constructor, and then drive edits from either side. All tests share one host,
 * one connection and one mirrored layout, which is why test parallelisation is disabled for the
 * assembly. Tests that leave objects behind end with a clear, so the next test starts from an
 * empty layout. Handled counts handled AXM packets to wait for the program, and Layout and
 * Received take snapshots of the host's state under a lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using InSimDotNet;
using InSimDotNet.Packets;
using MiroVik;
using Simulator;
using Xunit;

namespace LayoutEditor.Tests
{
    /// <summary>
    /// The program's classes, joined as Form1 joins them, against the simulator stand-in on loopback.
    /// </summary>
    public class SimulatorTests
    {
        /// <summary>
        /// Shared by every test, because the static constructor connects the program to it only
        /// once.
        /// </summary>
        static readonly Host host = new Host();
        /// <summary>
        /// AXM packets the program has handled; bound after DoBinds, so it counts once InsimCore is done.
        /// </summary>
        static int handled;

        /// <summary>
        /// Order matters: the port must be set before the binds and Initialize, and waiting for the
        /// first MSX makes sure the connection is live before any test runs.
        /// </summary>
        static SimulatorTests()
        {
            InsimCore.settings.Port = host.Start(0);
            InsimCore.DoBinds();
            InsimCore.inSim.Bind<IS_AXM>((inSim, axm) => Interlocked.Increment(ref handled));
            InsimCore.Initialize();
            Program.form = new Form1();
            WaitFor(() => Received<IS_MSX>().Any());
        }

        /// <summary>
        /// Polls every 5 ms and fails the test once 5 seconds have passed.
        /// </summary>
        static void WaitFor(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.ElapsedMilliseconds < 5000, "timed out");
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Runs the action, then waits until the program has handled that many AXM packets.
        /// </summary>
        static void Handled(int axms, Action action)
        {
            // The count is taken before the action so that the wait is relative, and >= lets the
            // test pass if extra packets arrive.
            int before = handled;
            action();
            WaitFor(() => handled >= before + axms);
        }

        static List<ObjectInfo> Layout()
        {
            // Copies the list under the lock on host.Layout, the same lock Received takes, so
            // asserts work on a snapshot rather than on a list the host may be changing.
            lock (host.Layout) return host.Layout.ToList();
        }

        static List<T> Received<T>()
        {
            lock (host.Layout) return host.Received.OfType<T>().ToList();
        }

        [Fact]
        public void InitializeGreetsTheSimulatorAndFailsQuietlyWhenNothingListens()
        {
            // The first MSX the host got is the greeting sent by Initialize.
            Assert.EndsWith("initialized.", Received<IS_MSX>()[0].Msg);
            IS_ISI isi = Received<IS_ISI>().Single();
            Assert.Equal(("Valsatec's Insim", '!', 250), (isi.IName, isi.Prefix, isi.Interval));
            Assert.Equal(InSimFlags.ISF_AXM_EDIT | InSimFlags.ISF_LOCAL | InSimFlags.ISF_AXM_LOAD | InSimFlags.ISF_MSO_COLS, isi.Flags);

            // Reserves a free port and then stops listening, so that a connection to it is
            // refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int closed = ((IPEndPoint)listener.LocalEndpoint).Port, port = InsimCore.settings.Port;
            listener.Stop();
            // The shared connection is swapped out and restored in finally, because the other
            // tests still need it.
            InSim connected = InsimCore.inSim;
            InsimCore.inSim = new InSim();
            InsimCore.settings.Port = closed;
            try
            {
                InsimCore.Initialize();
                Assert.False(InsimCore.inSim.IsConnected);
            }
            finally
            {
                InsimCore.inSim = connected;
                InsimCore.settings.Port = port;
            }
        }

        [Fact]
        public void SimulatorEditsAreMirrored()
        {
            // The arguments after add are X, Y, Z, index and heading, as the later asserts show;
            // deleting object 0 leaves the one with heading 64.
            Handled(2, () => { host.Command("add 16 32 4 172 128"); host.Command("add 48 32 4 172 64"); });
            Assert.Equal(2, LFSLayout.GetObjectsCount());
            Handled(1, () => host.Command("del 0"));
            Assert.Equal(64, LFSLayout.GetObjects().Single().Heading);
            Handled(1, () => host.Command("clear"));
            Assert.Equal(0, LFSLayout.GetObjectsCount());
        }

        [Fact]
        public void HostCallsReachTheSimulator()
        {
            InsimCore.HostMessage("hello all");
            InsimCore.SendTo(3, "hello you");
            // The three lines become three buttons with ClickIDs 7, 8 and 9 and tops 20, 30 and
            // 40, each top one height of 10 below the last.
            InsimCore.SendButtonMultiline("a\nb\nc", ButtonStyles.Dark, 10, 20, 40, 30, 7, 3, 1);
            InsimCore.DeleteButton(3, 8);
            InsimCore.Teleport(3, 2, 160, -320, 4, 64);
            // The teleport is sent last on the same connection, so once it arrives the earlier
            // packets are in as well.
            WaitFor(() => Received<IS_JRR>().Any());

            Assert.Contains(Received<IS_MSX>(), m => m.Msg == "hello all");
            Assert.Contains(Received<IS_MTC>(), m => m.UCID == 3 && m.Msg == "hello you");
            var buttons = Received<IS_BTN>();
            Assert.Equal(new[] { "a", "b", "c" }, buttons.Select(b => b.Text));
            Assert.Equal(new byte[] { 7, 8, 9 }, buttons.Select(b => b.ClickID));
            Assert.Equal(new byte[] { 20, 30, 40 }, buttons.Select(b => b.T));
            Assert.All(buttons, b => Assert.Equal(10, b.H));
            IS_BFN bfn = Received<IS_BFN>().Single();
            Assert.Equal((ButtonFunction.BFN_DEL_BTN, 3, 8), (bfn.SubT, bfn.UCID, bfn.ClickID));
            IS_JRR jrr = Received<IS_JRR>().Single();
            Assert.Equal((JrrAction.JRR_RESET, 3, 2), (jrr.JRRAction, jrr.UCID, jrr.PLID));
            // The teleport position comes back with Flags 128 set, although the call never passed
            // any flags.
            Assert.Equal(new ObjectInfo { X = 160, Y = -320, Zbyte = 4, Heading = 64, Flags = 128 }, jrr.StartPos);
        }

        [Fact]
        public void WallIsBuiltBetweenTheLastTwoHitPoints()
        {
            // Two hit points at Y 0 and Y 640 give three wall objects in between, at Y 126, 339
            // and 553.
            Handled(2, () => { host.Command("hit 0 0 8"); host.Command("hit 0 640 8"); });
            Editor.DoAction();
            WaitFor(() => Layout().Count == 3);
            Assert.Equal(new short[] { 126, 339, 553 }, Layout().Select(o => o.Y));
            Assert.All(Layout(), o => Assert.Equal((0, 8, 192, 172), (o.X, o.Zbyte, o.Heading, o.Index)));
            Handled(1, () => host.Command("clear"));
        }

        [Fact]
        public void LayoutFileLoadsSpawnsTurnedAndMovedAndDespawns()
        {
            string file = Path.GetTempFileName();
            var lyt = new LYT();
            // Header, version, revision, one object, then X 16, Y 0, Z 4, flags 0, index 172, heading 128.
            byte[] bytes = Encoding.ASCII.GetBytes("LFSLYT").Concat(new byte[] { 1, 0, 1, 0, 0, 0, 16, 0, 0, 0, 4, 0, 172, 128 }).ToArray();
            File.WriteAllBytes(file, bytes);
            // Byte 6 is the version byte just after "LFSLYT"; the file loads only once that byte
            // is 0.
            Assert.False(lyt.Load(file));
            bytes[6] = 0;
            File.WriteAllBytes(file, bytes);
            Assert.True(lyt.Load(file));

            // The stored object at X 16, Y 0, Z 4 with heading 128 ends at X 160, Y 16, Z 6 with
            // heading 192.
            lyt.Spawn(160, 0, 2, 192);
            WaitFor(() => Layout().Count == 1);
            Assert.Equal(new ObjectInfo { X = 160, Y = 16, Zbyte = 6, Index = 172, Heading = 192 }, Layout()[0]);
            lyt.Despawn();
            WaitFor(() => Layout().Count == 0);
        }

        [Fact]
        public void MoveLayoutMovesTheMirroredLayoutInTheSimulator()
        {
            Handled(2, () => { host.Command("add 16 0 4 172 128"); host.Command("add 32 0 4 172 128"); });
            // Both objects move 16 in Y and 1 in Z (4 to 5), and their X values do not change.
            InsimRALRIRIO.MoveLayout(0, 16, 1, 128);
            WaitFor(() => Layout().Count == 2 && Layout().All(o => o.Y == 16));
            Assert.Equal(new[] { (16, 5), (32, 5) }, Layout().Select(o => ((int)o.X, (int)o.Zbyte)));
            Handled(1, () => host.Command("clear"));
        }

        [Fact]
        public void TouchedObjectIsEditedInTheSimulator()
        {
            Handled(1, () => host.Command("add 160 160 4 172 128"));
            Handled(1, () => host.Command("select 0"));
            // Each edit is awaited as two handled AXM packets. Rotate90 is not awaited, so the
            // test instead waits until the fully edited object appears.
            Handled(2, () => LFSLayout.ChangeToBlock(173));
            Handled(2, () => LFSLayout.MoveAlongAxis(90));
            LFSLayout.Rotate90();
            var expected = new ObjectInfo { X = 160, Y = 161, Zbyte = 4, Index = 173, Heading = 192 };
            WaitFor(() => Layout().Contains(expected));
            Assert.Single(Layout());
            Handled(1, () => host.Command("clear"));
        }
    }
}
