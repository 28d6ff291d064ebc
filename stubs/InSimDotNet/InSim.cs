// Stand-in for the connection of the InSim.NET library, which no registry serves here: a TCP client
// of the simulator's InSim port that sends the settings first, writes each packet as it is sent, and
// hands every packet it receives to the handlers bound to its type, on its own receive thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using InSimDotNet.Packets;

namespace InSimDotNet
{
    [Flags]
    public enum InSimFlags { ISF_LOCAL = 4, ISF_MSO_COLS = 8, ISF_AXM_LOAD = 512, ISF_AXM_EDIT = 1024 }

    public class InSimSettings
    {
        public string IName, Admin, Host;
        public int Port, Interval;
        public char Prefix;
        public InSimFlags Flags;
    }

    public class InSim
    {
        readonly Dictionary<Type, List<Action<InSim, Packet>>> handlers = new Dictionary<Type, List<Action<InSim, Packet>>>();
        TcpClient client;

        public bool IsConnected { get; private set; }

        /// <summary>
        /// Connects and sends the settings; throws when nothing listens at settings.Host:Port.
        /// </summary>
        public void Initialize(InSimSettings settings)
        {
            var connection = new TcpClient(settings.Host, settings.Port);
            client = connection;
            IsConnected = true;
            Send(new IS_ISI { IName = settings.IName, Admin = settings.Admin, Flags = settings.Flags, Prefix = settings.Prefix, Interval = settings.Interval });
            new Thread(() => Receive(connection)) { IsBackground = true }.Start();
        }

        public Task InitializeAsync(InSimSettings settings)
        {
            return Task.Run(() => Initialize(settings));
        }

        public void Disconnect()
        {
            IsConnected = false;
            client.Close();
        }

        public void Send(Packet packet)
        {
            packet.Write(client.GetStream());
        }

        public void Send(string message)
        {
            Send(new IS_MSX { Msg = message });
        }

        public void Send(byte ucid, string message)
        {
            Send(new IS_MTC { UCID = ucid, Msg = message });
        }

        public void Bind<T>(Action<InSim, T> handler) where T : Packet
        {
            if (!handlers.ContainsKey(typeof(T))) handlers[typeof(T)] = new List<Action<InSim, Packet>>();
            handlers[typeof(T)].Add((inSim, packet) => handler(inSim, (T)packet));
        }

        void Receive(TcpClient connection)
        {
            while (true)
            {
                Packet packet;
                try
                {
                    packet = Packet.Read(connection.GetStream());
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    break;
                }
                if (handlers.TryGetValue(packet.GetType(), out var bound))
                    foreach (var handler in bound) handler(this, packet);
            }
            // A connection closed by Disconnect may end here after a new one has opened.
            if (client == connection) IsConnected = false;
        }
    }
}

namespace InSimDotNet.Helpers
{
    public static class MathHelper
    {
        public static double DegreesToRadians(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }
    }
}
