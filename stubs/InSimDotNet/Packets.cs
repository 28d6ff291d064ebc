// Stand-in for the packets of the InSim.NET library, which no registry serves here: only the types
// and members this project uses. Each packet reads and writes itself through one codec, Fields, so
// the program and the simulator stand-in share the same wire format.
using System;
using System.Collections.Generic;
using System.IO;

namespace InSimDotNet.Packets
{
    public enum ActionFlags { I_ADD_OBJECTS, I_DEL_OBJECTS, I_CLEAR, I_HIT_CHECK, I_SELECTION_REPLY, I_REPLACE, I_MULTI }
    [Flags] public enum PMOFlags { File = 1, Error = 2 }
    [Flags] public enum ButtonStyles { Dark = 32 }
    public enum ButtonFunction { BFN_DEL_BTN }
    public enum JrrAction { JRR_RESET, JRR_RESET_NO_REPAIR }
    public enum UserType { MSO_USER, MSO_PREFIX }
    public enum TinyType { TINY_VER, TINY_AXM, TINY_AXI }

    /// <summary>
    /// A layout object: X and Y in 1/16 m, Zbyte in 1/4 m, flags, object index and byte heading.
    /// </summary>
    public class ObjectInfo
    {
        public short X, Y;
        public byte Zbyte, Flags, Index, Heading;

        public override bool Equals(object obj) => obj is ObjectInfo o && X == o.X && Y == o.Y && Zbyte == o.Zbyte
            && Flags == o.Flags && Index == o.Index && Heading == o.Heading;
        public override int GetHashCode() => (X, Y, Zbyte, Flags, Index, Heading).GetHashCode();
        public override string ToString() => $"X: {X} Y: {Y} Z: {Zbyte} Flags: {Flags} Index: {Index} Heading: {Heading}";
    }

    /// <summary>
    /// Reads the fields into the packet when made with a reader, else writes them.
    /// </summary>
    public sealed class Wire
    {
        readonly BinaryReader reader;
        readonly BinaryWriter writer;

        internal Wire(BinaryReader reader, BinaryWriter writer)
        {
            this.reader = reader;
            this.writer = writer;
        }

        public void Byte(ref byte value) { if (reader != null) value = reader.ReadByte(); else writer.Write(value); }
        public void Short(ref short value) { if (reader != null) value = reader.ReadInt16(); else writer.Write(value); }
        public void Int(ref int value) { if (reader != null) value = reader.ReadInt32(); else writer.Write(value); }
        public void Text(ref string value) { if (reader != null) value = reader.ReadString(); else writer.Write(value ?? ""); }

        public void Enum<T>(ref T value) where T : struct
        {
            int number = Convert.ToInt32(value);
            Int(ref number);
            value = (T)System.Enum.ToObject(typeof(T), number);
        }

        public void Object(ObjectInfo o)
        {
            Short(ref o.X);
            Short(ref o.Y);
            Byte(ref o.Zbyte);
            Byte(ref o.Flags);
            Byte(ref o.Index);
            Byte(ref o.Heading);
        }

        public void Objects(List<ObjectInfo> list)
        {
            int count = list.Count;
            Int(ref count);
            while (list.Count < count) list.Add(new ObjectInfo());
            foreach (ObjectInfo o in list) Object(o);
        }
    }

    public abstract class Packet
    {
        static readonly Type[] types = { typeof(IS_ISI), typeof(IS_TINY), typeof(IS_MSO), typeof(IS_MSX), typeof(IS_MST),
            typeof(IS_MTC), typeof(IS_BTN), typeof(IS_BFN), typeof(IS_BTC), typeof(IS_JRR), typeof(IS_AXI), typeof(IS_AXM) };

        public byte ReqI;

        protected abstract void Fields(Wire wire);

        /// <summary>
        /// Writes size (2 bytes, counting what follows), type, request id and the fields in one write.
        /// </summary>
        public void Write(Stream stream)
        {
            var body = new MemoryStream();
            var writer = new BinaryWriter(body);
            writer.Write((ushort)0);
            writer.Write((byte)Array.IndexOf(types, GetType()));
            writer.Write(ReqI);
            Fields(new Wire(null, writer));
            body.Position = 0;
            writer.Write((ushort)(body.Length - 2));
            stream.Write(body.GetBuffer(), 0, (int)body.Length);
        }

        /// <summary>
        /// Reads one whole packet; throws an IOException once the stream is closed.
        /// </summary>
        public static Packet Read(Stream stream)
        {
            var input = new BinaryReader(stream);
            int size = input.ReadUInt16();
            byte[] data = input.ReadBytes(size);
            if (data.Length < size) throw new EndOfStreamException();

            var reader = new BinaryReader(new MemoryStream(data));
            var packet = (Packet)Activator.CreateInstance(types[reader.ReadByte()]);
            packet.ReqI = reader.ReadByte();
            packet.Fields(new Wire(reader, null));
            return packet;
        }
    }

    /// <summary>
    /// The settings, sent first on connecting.
    /// </summary>
    public class IS_ISI : Packet
    {
        public string IName, Admin;
        public InSimFlags Flags;
        public char Prefix;
        public int Interval;

        protected override void Fields(Wire wire)
        {
            string prefix = Prefix.ToString();
            wire.Text(ref IName);
            wire.Text(ref Admin);
            wire.Enum(ref Flags);
            wire.Text(ref prefix);
            wire.Int(ref Interval);
            Prefix = prefix[0];
        }
    }

    public class IS_TINY : Packet
    {
        public TinyType SubT;
        protected override void Fields(Wire wire) => wire.Enum(ref SubT);
    }

    /// <summary>
    /// A chat line; TextStart is where the text begins after the sender's name.
    /// </summary>
    public class IS_MSO : Packet
    {
        public UserType UserType;
        public byte TextStart;
        public string Msg;

        protected override void Fields(Wire wire)
        {
            wire.Enum(ref UserType);
            wire.Byte(ref TextStart);
            wire.Text(ref Msg);
        }
    }

    /// <summary>
    /// A message from the host to everyone.
    /// </summary>
    public class IS_MSX : Packet
    {
        public string Msg;
        protected override void Fields(Wire wire) => wire.Text(ref Msg);
    }

    /// <summary>
    /// A message or a command typed as the host.
    /// </summary>
    public class IS_MST : Packet
    {
        public string Msg;
        protected override void Fields(Wire wire) => wire.Text(ref Msg);
    }

    /// <summary>
    /// A message to one connection.
    /// </summary>
    public class IS_MTC : Packet
    {
        public byte UCID;
        public string Msg;

        protected override void Fields(Wire wire)
        {
            wire.Byte(ref UCID);
            wire.Text(ref Msg);
        }
    }

    public class IS_BTN : Packet
    {
        public byte UCID, ClickID, Inst, L, T, W, H;
        public ButtonStyles BStyle;
        public string Text;

        protected override void Fields(Wire wire)
        {
            wire.Byte(ref UCID);
            wire.Byte(ref ClickID);
            wire.Byte(ref Inst);
            wire.Enum(ref BStyle);
            wire.Byte(ref L);
            wire.Byte(ref T);
            wire.Byte(ref W);
            wire.Byte(ref H);
            wire.Text(ref Text);
        }
    }

    public class IS_BFN : Packet
    {
        public ButtonFunction SubT;
        public byte UCID, ClickID;

        protected override void Fields(Wire wire)
        {
            wire.Enum(ref SubT);
            wire.Byte(ref UCID);
            wire.Byte(ref ClickID);
        }
    }

    public class IS_BTC : Packet
    {
        public byte ClickID;
        protected override void Fields(Wire wire) => wire.Byte(ref ClickID);
    }

    /// <summary>
    /// Moves a player's car to StartPos.
    /// </summary>
    public class IS_JRR : Packet
    {
        public JrrAction JRRAction;
        public byte PLID, UCID;
        public readonly ObjectInfo StartPos = new ObjectInfo();

        protected override void Fields(Wire wire)
        {
            wire.Enum(ref JRRAction);
            wire.Byte(ref PLID);
            wire.Byte(ref UCID);
            wire.Object(StartPos);
        }
    }

    /// <summary>
    /// Layout information: name, start position, checkpoints and objects.
    /// </summary>
    public class IS_AXI : Packet
    {
        public byte AXStart, NumCP;
        public int NumO;
        public string LName;

        protected override void Fields(Wire wire)
        {
            wire.Byte(ref AXStart);
            wire.Byte(ref NumCP);
            wire.Int(ref NumO);
            wire.Text(ref LName);
        }
    }

    /// <summary>
    /// A change to the layout; Info is the list it was made with, not a copy.
    /// </summary>
    public class IS_AXM : Packet
    {
        public ActionFlags PMOAction;
        public PMOFlags PMOFlags;
        public List<ObjectInfo> Info;
        public byte NumO => (byte)Info.Count;

        public IS_AXM() : this(new List<ObjectInfo>()) { }
        public IS_AXM(List<ObjectInfo> info) { Info = info; }

        protected override void Fields(Wire wire)
        {
            wire.Enum(ref PMOAction);
            wire.Enum(ref PMOFlags);
            wire.Objects(Info);
        }
    }
}
