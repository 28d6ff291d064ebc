/*
 * Loads objects from a layout file and places a rotated and shifted copy of them in the game,
 * remembering that copy so it can later be removed. Load fills objectsOriginal. Spawn copies that
 * list, applies Rotate and then Move, sends the result in add packets of up to 30 and keeps it as
 * objectsSpawned. Despawn sends deletes for that kept list and empties it. Rotate and Move are
 * static, change the given objects in place and are also used by LFSLayout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows.Forms;
using InSimDotNet.Helpers;
using InSimDotNet.Packets;

namespace MiroVik
{
    class LYT
    {
        private List<ObjectInfo> objectsOriginal = new List<ObjectInfo>();
        private List<ObjectInfo> objectsSpawned = new List<ObjectInfo>();

        /// <summary>
        /// Both lists are emptied first, so a rejected load leaves nothing to spawn. A file that
        /// cannot be opened or is too short throws out of this method.
        /// </summary>
        internal bool Load(string fileName)
        {
            objectsOriginal.Clear();
            objectsSpawned.Clear();

            using (BinaryReader reader = new BinaryReader(File.OpenRead(fileName)))
            {
                byte[] expectedHeader = Encoding.ASCII.GetBytes("LFSLYT");
                byte[] header = reader.ReadBytes(6);

                // Only files that begin with the six ASCII bytes LFSLYT are accepted.
                if (!expectedHeader.SequenceEqual(header))
                {
                    MessageBox.Show("Not LYT file");
                    return false;
                }

                byte version = reader.ReadByte();
                byte revision = reader.ReadByte();

                // Only version 0 with a revision up to 252 is read; anything else returns false
                // without a message.
                if (version > 0)
                    return false;

                if (revision > 252)
                    return false;

                UInt16 numo = reader.ReadUInt16();
                // The two bytes after the object count are skipped.
                reader.ReadBytes(2);

                for (UInt16 i = 0; i < numo; i++)
                {
                    // Each record is 8 bytes, read little-endian: X and Y as 16-bit integers, then
                    // the height, flags, index and heading bytes.
                    ObjectInfo oi = new ObjectInfo();
                    oi.X = reader.ReadInt16();
                    oi.Y = reader.ReadInt16();
                    oi.Zbyte = reader.ReadByte();
                    oi.Flags = reader.ReadByte();
                    oi.Index = reader.ReadByte();
                    oi.Heading = reader.ReadByte();

                    objectsOriginal.Add(oi);
                }
            }

            return true;
        }

        // Function to rotate a point (x, y) around the origin by a specific angle
        public static void Rotate(List<ObjectInfo> objList, byte angle)
        {
            // Converts the byte angle with 128 as no turn: 192 gives 90 degrees, so the point (16,
            // 0) becomes (0, 16).
            double angleDeg = (360 * angle / 256.0d) - 180;
            // Convert angle to radians
            double angleRad = MathHelper.DegreesToRadians(angleDeg);

            Console.WriteLine($"Rotating composition by {angleDeg:F2} °");

            foreach (var item in objList)
            {
                short x = item.X;
                short y = item.Y;

                item.X = (short)(Math.Round(x * Math.Cos(angleRad) - y * Math.Sin(angleRad)));
                item.Y = (short)(Math.Round(x * Math.Sin(angleRad) + y * Math.Cos(angleRad)));
                // Every heading gets the same offset. With angle 64, the int -64 narrows to 192,
                // and adding that as a byte wraps to a turn of -64 steps.
                item.Heading += (byte)(angle - 128);

                Console.WriteLine($"[{x:F2}, {y:F2}] => [{item.X:F2}, {item.Y:F2}]");
            }
        }

        public static void Move(List<ObjectInfo> objList, short x, short y, byte z)
        {
            foreach (var item in objList)
            {
                // Short and byte additions wrap on overflow rather than failing.
                item.X += x;
                item.Y += y;
                item.Zbyte += z;
            }
        }

        private static List<ObjectInfo> Copy(List<ObjectInfo> objList)
        {
            List<ObjectInfo> objectInfos = new List<ObjectInfo>();

            foreach (ObjectInfo item in objList)
            {
                // New instances are made so that Rotate and Move on the copy leave objectsOriginal
                // unchanged.
                ObjectInfo objInfo = new ObjectInfo()
                {
                    X = item.X,
                    Y = item.Y,
                    Zbyte = item.Zbyte,
                    Index = item.Index,
                    Flags = item.Flags,
                    Heading = item.Heading,
                };

                objectInfos.Add(objInfo);
            }

            return objectInfos;
        }

        public void Despawn()
        {
            if (!InsimCore.inSim.IsConnected)
            {
                MessageBox.Show("Insim not connected, try restarting the app!");
                return;
            }

            // Sent in chunks of 30 starting at offset i*30, so 65 objects go as 30, 30 and 5.
            var objClone = Copy(objectsSpawned);
            int count = objClone.Count();

            int i = 0;
            while (count > 0)
            {
                int send = (count > 30) ? 30 : count;
                IS_AXM axm = new IS_AXM(objClone.GetRange(i * 30, send));
                axm.PMOAction = ActionFlags.I_DEL_OBJECTS;
                axm.PMOFlags = PMOFlags.File;
                InsimCore.inSim.Send(axm);

                count -= send;
                i++;
            }

            objectsSpawned.Clear();
        }

        public void Spawn(short offset_x, short offset_y, byte offset_z, byte angle)
        {
            if (!InsimCore.inSim.IsConnected)
            {
                MessageBox.Show("Insim not connected, try restarting the app!");
                return;
            }

            // Each Spawn starts from the loaded originals, so the offsets and angle are absolute
            // rather than added to an earlier spawn.
            var layout = Copy(objectsOriginal);
            Rotate(layout, angle);
            Move(layout, offset_x, offset_y, offset_z);

            int count = layout.Count();

            int i = 0;
            while(count > 0)
            {
                int send = (count > 30) ? 30 : count;
                IS_AXM axm = new IS_AXM(layout.GetRange(i * 30, send));
                axm.PMOAction = ActionFlags.I_ADD_OBJECTS;
                axm.PMOFlags = PMOFlags.File;
                InsimCore.inSim.Send(axm);

                count -= send;
                i++;
            }

            // Replaces the record of any previous spawn, so objects from an earlier Spawn that
            // Despawn did not remove are no longer tracked.
            objectsSpawned = layout;
        }
    }
}
