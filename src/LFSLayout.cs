/*
 * Keeps a local copy of the game's layout plus one remembered object, and edits that object in the
 * game. InsimCore's layout handler fills and empties the list and sets the remembered object. Each
 * edit sends a delete for the remembered object, then an add of the changed one, reusing one
 * packet. Move transforms the whole list in place through LYT's helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InSimDotNet.Helpers;
using InSimDotNet.Packets;

namespace MiroVik
{
    class LFSLayout
    {
        static List<ObjectInfo> objects = new List<ObjectInfo>();
        /// <summary>
        /// Starts as a blank object, so edits sent before SetLastObject runs target that blank
        /// object.
        /// </summary>
        static ObjectInfo lastObj = new ObjectInfo();

        internal static void Clear()
        {
            objects.Clear();
        }

        internal static void SetLastObject(ObjectInfo obj)
        {
            lastObj = obj;
        }

        internal static void ChangeToBlock(byte blockIndex)
        {
            if (!InsimCore.inSim.IsConnected)
            {
                System.Windows.Forms.MessageBox.Show("Insim not connected, try restarting the app!");
                return;
            }

            // The same packet is sent twice: first as a delete of the remembered object, then as
            // an add after its action and object index change. This puts a different kind of
            // object at the same spot.
            var axm = new IS_AXM(new List<ObjectInfo>() { lastObj });
            axm.PMOAction = ActionFlags.I_DEL_OBJECTS;
            axm.PMOFlags = PMOFlags.Error;
            InsimCore.inSim.Send(axm);

            axm.PMOAction = ActionFlags.I_ADD_OBJECTS;
            axm.Info[0].Index = blockIndex;
            InsimCore.inSim.Send(axm);
        }

        internal static void MoveAlongAxis(double angle)
        {
            if (!InsimCore.inSim.IsConnected)
            {
                System.Windows.Forms.MessageBox.Show("Insim not connected, try restarting the app!");
                return;
            }

            var axm = new IS_AXM(new List<ObjectInfo>() { lastObj });
            axm.PMOAction = ActionFlags.I_DEL_OBJECTS;
            axm.PMOFlags = PMOFlags.Error;
            InsimCore.inSim.Send(axm);

            // Converts the byte heading to degrees, with 128 as 0: a heading of 0 gives -180, 64
            // gives -90 and 192 gives 90.
            double heading = 360.0d * axm.Info[0].Heading / 256.0d - 180.0d;

            Console.WriteLine($"Moving object along axis: {heading:F2} + {angle} °");
            double rad = MathHelper.DegreesToRadians(heading + angle);
            axm.PMOAction = ActionFlags.I_ADD_OBJECTS;
            // Moves one layout unit in the chosen direction, rounded. Heading 0 with angle 90
            // changes only Y by 1, and angle 45 rounds both 0.707 steps up to 1.
            axm.Info[0].X = (short)Math.Round(axm.Info[0].X + Math.Cos(rad));
            axm.Info[0].Y = (short)Math.Round(axm.Info[0].Y + Math.Sin(rad));
            InsimCore.inSim.Send(axm);
        }

        internal static void Rotate90()
        {
            if (!InsimCore.inSim.IsConnected)
            {
                System.Windows.Forms.MessageBox.Show("Insim not connected, try restarting the app!");
                return;
            }

            var axm = new IS_AXM(new List<ObjectInfo>() { lastObj });
            axm.PMOAction = ActionFlags.I_DEL_OBJECTS;
            axm.PMOFlags = PMOFlags.File;
            InsimCore.inSim.Send(axm);

            axm.PMOAction = ActionFlags.I_ADD_OBJECTS;
            // 64 of the 256 heading steps is a quarter turn; byte addition wraps, so 200 becomes
            // 8.
            axm.Info[0].Heading += 64;
            InsimCore.inSim.Send(axm);
        }

        internal static void Rotate180()
        {
            if (!InsimCore.inSim.IsConnected)
            {
                System.Windows.Forms.MessageBox.Show("Insim not connected, try restarting the app!");
                return;
            }

            var axm = new IS_AXM(new List<ObjectInfo>() { lastObj });
            axm.PMOAction = ActionFlags.I_DEL_OBJECTS;
            axm.PMOFlags = PMOFlags.File;
            InsimCore.inSim.Send(axm);

            axm.PMOAction = ActionFlags.I_ADD_OBJECTS;
            // 128 steps is a half turn.
            axm.Info[0].Heading += 128;
            InsimCore.inSim.Send(axm);
        }

        internal static void AddObject(ObjectInfo obj)
        {
            objects.Add(obj);
        }

        internal static void DeleteObject(ObjectInfo obj)
        {
            objects.Remove(obj);
        }

        internal static int GetObjectsCount()
        {
            return objects.Count();
        }

        internal static List<ObjectInfo> GetObjects()
        {
            // Returns a new list, so callers taking ranges cannot change which objects the mirror
            // holds.
            return objects.ToList();
        }

        internal static void Move(short x, short y, byte z, byte heading = 128)
        {
            // LYT.Rotate treats 128 as zero degrees, so that value skips the rotation. The
            // rotation is about the origin and happens before the shift.
            if (heading != 128) LYT.Rotate(objects, heading);
            LYT.Move(objects, x, y, z);
        }
    }
}
