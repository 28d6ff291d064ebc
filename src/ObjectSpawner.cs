/*
 * Computes where to place a row of equal-width objects between two points, all in meters.
 * SpawnObjectsAlongPath snaps the direction to a multiple of 1.40625 degrees. It splits the span
 * into as many segments as the width needs and returns one ObjectData per segment, holding its
 * centre, height and heading in degrees.
 */
using System;
using System.Collections.Generic;

namespace MiroVik
{
    class ObjectData
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public double Angle { get; set; } // in degrees

        public ObjectData(double x, double y, double z, double angle)
        {
            X = x;
            Y = y;
            Z = z;
            Angle = angle;
        }
    }

    public class ObjectSpawner
    {
        internal static List<ObjectData> SpawnObjectsAlongPath(double x1, double y1, double z1, double x2, double y2, double z2, double objectWidth)
        {
            List<ObjectData> objectsData = new List<ObjectData>();

            // Calculate the angle and distance between the points
            double deltaX = x2 - x1;
            double deltaY = y2 - y1;
            double deltaZ = z2 - z1;
            // The length includes the change in height, and that full length is laid out along the
            // snapped horizontal direction. Zero length gives zero objects and an empty list.
            double distance = Math.Sqrt(deltaX * deltaX + deltaY * deltaY + deltaZ * deltaZ);

            // Calculate the number of objects required
            int numObjects = (int)Math.Ceiling(distance / (objectWidth - 0.01));

            // Round the angle to the nearest 1.40625 degrees
            double angle = Math.Round(Math.Atan2(deltaY, deltaX) * (180.0 / Math.PI) / 1.40625) * 1.40625;

            // Calculate the displacement for each object
            double endX = x1 + distance * Math.Cos(angle * (Math.PI / 180.0));
            double endY = y1 + distance * Math.Sin(angle * (Math.PI / 180.0));
            double endZ = z1 + deltaZ;
            // From (0, 0) to (40, 0) with width 15.75, the distance is 40 and 40 / 15.74 rounds up
            // to 3 objects. The step is 13.33, giving centres at x 7.875, 21.21 and 34.54.
            double deltaXObject = (endX - x1) / numObjects;
            double deltaYObject = (endY - y1) / numObjects;
            double deltaZObject = (endZ - z1) / numObjects;

            // Spawn objects
            for (int i = 0; i < numObjects; i++)
            {
                // Adding half a width along the heading puts each object's centre inside its
                // segment rather than at the segment's start.
                double x = x1 + i * deltaXObject + objectWidth / 2 * Math.Cos(angle * (Math.PI / 180.0));
                double y = y1 + i * deltaYObject + objectWidth / 2 * Math.Sin(angle * (Math.PI / 180.0));
                double z = z1 + i * deltaZObject;

                // Store the object's data
                objectsData.Add(new ObjectData(x, y, z, angle));
            }

            return objectsData;
        }
    }
}
