/*
 * Turns two recorded positions into a straight run of layout objects and sends them to the game.
 * SetNewPosition keeps the last two points, and DoAction chooses what to build from them.
 * SpawnObjectsAlongLine converts the coordinates to meters and asks ObjectSpawner for evenly
 * spaced placements. It then converts those placements back to game units and sends them as
 * add-object packets of at most 30 objects each.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InSimDotNet.Packets;

namespace MiroVik
{
    class Editor
    {
        enum Action { TELEPORT, WALL, ARMCO, CONES, TIRES };

        /// <summary>
        /// Selects the branch DoAction takes; it starts as WALL.
        /// </summary>
        static Action action = Action.WALL;

        static Position oldPosition;
        static Position newPosition;

        public static void SetNewPosition(Position newPos)
        {
            // Moving the previous point into oldPosition means DoAction spans the two most recent
            // positions passed in.
            oldPosition = newPosition;
            newPosition = newPos;
        }

        private static void SpawnWall(double x, double y, double z)
        {
        }

        public static void AdjustPosition(double x1, double y1, double x2, double y2, out double adjustedX2, out double adjustedY2)
        {
            // Snaps the direction from the first point to the second onto a multiple of 1.40625
            // degrees, which is 360/256, one step of a byte heading. The distance is kept, so the
            // end point lines up with a heading an object can take.
            double angle = Math.Round(Position.NormalizeAngle(Math.Atan2(y2 - y1, x2 - x1) * (180.0 / Math.PI)) / 1.40625) * 1.40625 * (Math.PI / 180.0);
            double distance = Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
            adjustedX2 = x1 + Math.Cos(angle) * distance;
            adjustedY2 = y1 + Math.Sin(angle) * distance;
        }

        public static void SpawnObjectsAlongLine(double x1, double y1, double z1, double x2, double y2, double z2, double width, byte index, byte flags, bool evenlyDistributed = true)
        {
            // Convert from LFS units to meters
            x1 /= 16;
            x2 /= 16;
            y1 /= 16;
            y2 /= 16;
            z1 /= 4;
            z2 /= 4;

            List<ObjectData> objectsData = ObjectSpawner.SpawnObjectsAlongPath(x1, y1, z1, x2, y2, z2, width);

            IS_AXM axm;
            foreach (var objectData in objectsData)
            {
                Console.WriteLine($"X: {objectData.X}, Y: {objectData.Y}, Z: {objectData.Z}, Angle: {objectData.Angle} degrees");
            }

            // Ceiling division into packets of 30: 65 placements give 3 packets of 30, 30 and 5,
            // and an empty list sends nothing.
            int sendCount = (objectsData.Count() + 29) / 30;
            for (int j = 0; j < sendCount; j++)
            {
                // Only the last packet carries the remainder.
                int send = (j == sendCount - 1) ? objectsData.Count() - j * 30 : 30;
                List<ObjectData> obj = objectsData.GetRange(j * 30, send);
                List<ObjectInfo> objects = new List<ObjectInfo>();
                for (int i = 0; i < send; i++)
                {
                    // The placement objects are converted back to fixed-point game units in place,
                    // before they are narrowed to short and byte.
                    obj[i].X = Math.Round(16 * obj[i].X); //meters * 16 (resolution: 1/16th of meter)
                    obj[i].Y = Math.Round(16 * obj[i].Y); //meters * 16 (resolution: 1/16th of meter)
                    obj[i].Z = Math.Round(4 * obj[i].Z); //meters * 4  (resolution: 1/4th of meter)
                    objects.Add(new ObjectInfo()
                    {
                        X = (short)obj[i].X,
                        Y = (short)obj[i].Y,
                        Zbyte = (byte)obj[i].Z,
                        Heading = Position.HeadingToByte(obj[i].Angle),
                        Flags = flags,
                        Index = index,
                    });
                }
                axm = new IS_AXM(objects);
                axm.PMOAction = ActionFlags.I_ADD_OBJECTS;
                axm.PMOFlags = PMOFlags.File;
                InsimCore.inSim.Send(axm);
            }
        }

        public static void DoAction()
        {
            switch (action)
            {
                case Action.TELEPORT: break;
                case Action.WALL:
                    // Builds from the previous position to the newest one, with width 15.75,
                    // object index 172 and flags 15. The width stays in meters, because only the
                    // coordinates are divided before ObjectSpawner uses it.
                    SpawnObjectsAlongLine(oldPosition.x, oldPosition.y, oldPosition.z, newPosition.x, newPosition.y, newPosition.z, 15.75, 172, 15);
                    break;
            }
        }
    }
}
