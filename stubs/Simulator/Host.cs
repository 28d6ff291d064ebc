// Stand-in for the racing simulator, which can't run here: the InSim host that the program connects
// to. It keeps a layout, answers the layout requests, prints every packet it receives, and takes
// commands typed on standard input in place of a person in the simulator's layout editor.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using InSimDotNet.Packets;

namespace Simulator
{
    public class Host
    {
        const string Usage = "usage: add X Y Z INDEX HEADING | del N | clear | select N | hit X Y Z | say TEXT | click ID | list";
        const string Player = "Player: ";

        /// <summary>
        /// The layout; also the lock around everything the two threads share.
        /// </summary>
        public readonly List<ObjectInfo> Layout = new List<ObjectInfo>();
        public readonly List<Packet> Received = new List<Packet>();
        TcpListener listener;
        Stream client;
        char prefix;

        static void Main(string[] args)
        {
            var host = new Host();
            Console.WriteLine($"Listening on 127.0.0.1:{host.Start(args.Length > 0 ? int.Parse(args[0]) : 29999)}");
            Console.WriteLine(Usage);
            for (string line; (line = Console.ReadLine()) != null;) host.Command(line);
        }

        /// <summary>
        /// Listens on 127.0.0.1 (port 0 takes a free one) for one connection at a time and returns the port.
        /// </summary>
        public int Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        /// <summary>
        /// This serves one connection at a time, unlike the simulator, which accepts several InSim
        /// programs at once.
        /// </summary>
        void Serve()
        {
            while (true)
            {
                using (TcpClient connection = listener.AcceptTcpClient())
                {
                    client = connection.GetStream();
                    Console.WriteLine("Connected");
                    try
                    {
                        while (true) Receive(Packet.Read(client));
                    }
                    catch (IOException)
                    {
                        Console.WriteLine("Disconnected");
                    }
                    lock (Layout) client = null;
                }
            }
        }

        void Receive(Packet packet)
        {
            Console.WriteLine(packet.GetType().Name + " " + string.Join(" ",
                packet.GetType().GetFields().Select(f => $"{f.Name}: {Show(f.GetValue(packet))}")));
            lock (Layout)
            {
                Received.Add(packet);
                // Only the prefix is kept from the settings, so the Admin password is never
                // checked, unlike the simulator, which refuses a wrong one.
                if (packet is IS_ISI isi) prefix = isi.Prefix;
                if (packet is IS_AXM axm)
                {
                    if (axm.PMOAction == ActionFlags.I_ADD_OBJECTS) Layout.AddRange(axm.Info);
                    if (axm.PMOAction == ActionFlags.I_DEL_OBJECTS) Layout.RemoveAll(axm.Info.Contains);
                    if (axm.PMOAction == ActionFlags.I_CLEAR) Layout.Clear();
                    if ((axm.PMOFlags & PMOFlags.Error) != 0) Send(axm);
                }
                if (packet is IS_TINY tiny && tiny.SubT == TinyType.TINY_AXM)
                {
                    // This sends at most 30 objects per IS_AXM, where the simulator's packet
                    // carries up to 60.
                    for (int i = 0; i < Layout.Count; i += 30)
                        Send(new IS_AXM(Layout.GetRange(i, Math.Min(30, Layout.Count - i))) { ReqI = tiny.ReqI });
                }
                if (packet is IS_TINY info && info.SubT == TinyType.TINY_AXI)
                {
                    // Control objects (index 0) other than the start count as checkpoints.
                    byte checkpoints = (byte)Layout.Count(o => o.Index == 0 && (o.Flags & 3) != 0);
                    // The layout name is always empty here, unlike the simulator, which reports
                    // the name of the loaded layout.
                    Send(new IS_AXI { ReqI = info.ReqI, LName = "", NumO = Layout.Count, NumCP = checkpoints });
                }
            }
        }

        static string Show(object value)
        {
            return value is List<ObjectInfo> list ? "[" + string.Join("; ", list) + "]" : value + "";
        }

        void Send(Packet packet)
        {
            if (client != null) packet.Write(client);
        }

        static IS_AXM Axm(ActionFlags action, PMOFlags flags, params ObjectInfo[] objects)
        {
            return new IS_AXM(objects.ToList()) { PMOAction = action, PMOFlags = flags };
        }

        /// <summary>
        /// Carries out one typed command; an unknown one or a bad number prints the usage line.
        /// </summary>
        public void Command(string line)
        {
            string[] words = line.Trim().Split(' ');
            string text = line.Trim().Substring(words[0].Length).TrimStart();
            try
            {
                lock (Layout)
                {
                    switch (words[0])
                    {
                        case "add":
                            var added = new ObjectInfo { X = short.Parse(words[1]), Y = short.Parse(words[2]), Zbyte = byte.Parse(words[3]), Index = byte.Parse(words[4]), Heading = byte.Parse(words[5]) };
                            Layout.Add(added);
                            Send(Axm(ActionFlags.I_ADD_OBJECTS, 0, added));
                            break;
                        case "del":
                            ObjectInfo deleted = Layout[int.Parse(words[1])];
                            Layout.Remove(deleted);
                            Send(Axm(ActionFlags.I_DEL_OBJECTS, 0, deleted));
                            break;
                        case "clear":
                            Layout.Clear();
                            Send(Axm(ActionFlags.I_CLEAR, 0));
                            break;
                        case "select":
                            Send(Axm(ActionFlags.I_ADD_OBJECTS, PMOFlags.Error, Layout[int.Parse(words[1])]));
                            break;
                        case "hit":
                            Send(Axm(ActionFlags.I_HIT_CHECK, 0, new ObjectInfo { X = short.Parse(words[1]), Y = short.Parse(words[2]), Zbyte = byte.Parse(words[3]) }));
                            break;
                        case "say":
                            var type = text.Length > 0 && text[0] == prefix ? UserType.MSO_PREFIX : UserType.MSO_USER;
                            Send(new IS_MSO { Msg = Player + text, TextStart = (byte)Player.Length, UserType = type });
                            break;
                        case "click":
                            Send(new IS_BTC { ClickID = byte.Parse(words[1]) });
                            break;
                        case "list":
                            for (int i = 0; i < Layout.Count; i++) Console.WriteLine($"{i}: {Layout[i]}");
                            break;
                        default:
                            throw new FormatException();
                    }
                }
            }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentOutOfRangeException || e is IndexOutOfRangeException)
            {
                Console.WriteLine(Usage);
            }
        }
    }
}
